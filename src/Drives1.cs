using System.Data;
using System.Drawing;

namespace Disk_Scrubber
{
    /// <summary>
    /// The drive list behind the grid: one table "Drives" whose columns come in the order in which
    /// LoadDrives adds a row's values (Drive.Status reads index 7).
    /// </summary>
    internal class Drives1 : DataSet
    {
        public Drives1()
        {
            var drives = Tables.Add("Drives");
            drives.Columns.Add("Image", typeof(Icon));
            drives.Columns.Add("Drive", typeof(object));
            foreach (var name in new[] { "File System", "Capacity", "Used", "Free Space", "Type", "Status" })
                drives.Columns.Add(name, typeof(string));
        }
    }
}
