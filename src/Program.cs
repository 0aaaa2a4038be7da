/*
 * Starts the application: resolves the per-user data folder, loads settings and usage statistics,
 * optionally starts the background updater, and runs the main form. After the form closes it
 * records shutdown, saves settings, optionally sends the encrypted statistics to the server, saves
 * them locally and cancels any running updater. Unhandled exceptions are appended to the
 * statistics audit.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Disk_Scrubber.Properties;
using BrabeDor.BulkImageResizer;
using BrabeDor.Updater;
using BrabeDor.Utilities;
using Application = System.Windows.Forms.Application;


namespace Disk_Scrubber
{
    static class Program
    {
        private static BrabeDorUpdater _updater;
        public static UserSettings Settings;
        public static Statistic Statistic;
        public static string ApplicationLocation;
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            var appdata = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            ApplicationLocation = Path.Combine(appdata, "BrabeDor\\DiskScrubber\\");
            // Registered before the loads below, so a failure while loading still reaches the
            // handler, where a null Statistic is absorbed by its catch.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            Settings = UserSettings.Load();
            Statistic = Statistics.Load();
            Statistic.ProductInfo = Assembly.GetExecutingAssembly().GetName().Version.ToString(3);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (Settings.AutoUpdate)
                Update();
            Statistic.AddAudit("Startup");
            SplashForm.ShowSplashScreen();
            var form = new DiskScrubber();
            // Blocks until the main form closes; everything after this runs at shutdown.
            Application.Run(form);
            Statistic.AddAudit("Shutdown");
            Settings.Save();
            if (Settings.SendStats)
            {
                try
                {
                    Statistic.Licensed = Settings.ValidKey;
                    // License is read only when the key is valid.
                    if (Settings.ValidKey)
                        Statistic.LicenseID = Settings.License.ID;
                    var data = Security.Encrypt(Serialization.SerializeObject(Statistic), Utilities.Key, Utilities.Iv);
                    Communication.SendToServer("Statistics", data, "DiskScrubber");
                    // A fresh Statistic replaces the sent one, so the file saved below holds no
                    // already-sent data; if sending throws, the catch keeps the old object and it
                    // is saved unsent.
                    Statistic = new Statistic();
                }
                catch
                {
                }
            }
            Statistics.Save(Statistic);
            if (_updater != null)
                _updater.Cancel();
        }
        public static void Update()
        {
            var guid = new Guid("00000000-0000-0000-0000-000000000000");
            try
            {
                _updater = new BrabeDorUpdater("BrabeDor Disk Scrubber", guid, "<RSAKeyValue><Modulus>loWvCfsvYm/sDRq8u+IvedVk5JlMsCRlGLN4S1txUo/2Gf1iSLeMkAqC26LYmDm3BudCJdGXzJQo81fufjH085saWHBrgwYZp6xPx9mrBBlqqRdWMd3RE71WD+rhVixFZpK3LuNgQhpsyVtu+4UZQ1FDANWpj67kttGpY0fIS6U=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>", "http://www.vendor.example/softwareupdates/diskscrubber/")
                                 {
                                     NotificationIcon = Resources.DiscScrubber
                                 };
                // _updater is assigned before Start, so if Start throws the updater is still
                // cancelled at shutdown; any exception here is ignored.
                _updater.Start();
            }

            catch
            {

            }

        }

        
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                var ex = (Exception)e.ExceptionObject;
                Statistic.AddAudit("Error:" + ex);
            }
            catch
            {
            }
        }
    }
}
