/*
 * Stand-in for the maker's update service (BrabeDor.Updater), which no registry serves. Start
 * makes one check, on a background thread, of the update site: its "version.txt" holds the newest
 * version. When that is newer than the running program, a tray notice shows NotificationIcon.
 * BRABEDOR_UPDATE_URL points the check at another site (this machine in runs and tests).
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace BrabeDor.Updater
{
    public class BrabeDorUpdater
    {
        private readonly string _productName;
        private readonly string _url;
        private WebRequest _request;

        public BrabeDorUpdater(string productName, Guid productId, string rsaPublicKey, string url)
        {
            _productName = productName;
            _url = Environment.GetEnvironmentVariable("BRABEDOR_UPDATE_URL") ?? url;
        }

        public Icon NotificationIcon { get; set; }

        public void Start()
        {
            new Thread(Check) { IsBackground = true }.Start();
        }

        public void Cancel()
        {
            var request = _request;
            if (request != null)
                request.Abort();
        }

        private void Check()
        {
            try
            {
                _request = WebRequest.Create(new Uri(new Uri(_url), "version.txt"));
                _request.Timeout = 10000;
                Version offered;
                using (var response = _request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                    offered = new Version(reader.ReadToEnd().Trim());
                var running = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version;
                if (offered > running)
                    ShowNotice(offered);
            }
            catch (Exception)
            {
                // no answer or no readable version: nothing happens
            }
        }

        private void ShowNotice(Version offered)
        {
            using (var notice = new NotifyIcon { Icon = NotificationIcon, Visible = true })
            {
                notice.ShowBalloonTip(10000, _productName, "Version " + offered + " is available.", ToolTipIcon.Info);
                Thread.Sleep(10000);
            }
        }
    }
}
