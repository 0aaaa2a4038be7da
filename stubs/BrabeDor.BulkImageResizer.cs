/*
 * Stand-in for the statistics and licence types of the maker's BrabeDor.BulkImageResizer library,
 * which no registry serves. Written from their callers in Program, Statistics, UserSettings and
 * LoadLicense; both are XML-serializable so Stats.dat and License.lic round-trip.
 */
using System;
using System.Collections.Generic;

namespace BrabeDor.BulkImageResizer
{
    public class Statistic
    {
        public string ProductInfo;
        public bool Licensed;
        public string LicenseID;
        public List<string> Audits = new List<string>();

        /// <summary>Appends the text with its time; called from the UI and worker threads.</summary>
        public void AddAudit(string text)
        {
            lock (Audits)
                Audits.Add(DateTime.Now.ToString("o") + "|" + text);
        }
    }

    public class License
    {
        public string ID;
    }
}
