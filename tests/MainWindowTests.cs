/*
 * Exercises the main window against the machine's root drive. It covers the trial title and
 * licence buttons, the drive grid row, the detail labels, pie and cluster map of the selected
 * drive, the grid's context menu, the theme choice and its persistence, the About, purchase and
 * trial-notice dialogs, exit during a scrub, and the label formatting helpers. Each test opens a
 * fresh form after App.Start and disposes it afterwards. Fields and handlers are reached by their
 * names as strings, so renaming a control or handler in the form breaks these tests.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ComponentFactory.Krypton.Ribbon;
using ComponentFactory.Krypton.Toolkit;
using Disk_Scrubber;
using Disk_Scrubber.DriveSpace;
using Xunit;

namespace DiskScrubber.Tests
{
    public class MainWindowTests : IDisposable
    {
        private readonly Disk_Scrubber.DiskScrubber _form;

        public MainWindowTests()
        {
            App.Start();
            _form = App.OpenMain();
        }

        public void Dispose()
        {
            _form.Dispose();
        }

        private T Get<T>(string field)
        {
            return App.Field<T>(_form, field);
        }

        private string Text(string label)
        {
            return Get<Control>(label).Text;
        }

        [Fact]
        public void TheTrialShowsInTheTitleAndTheLicenceButtons()
        {
            Assert.EndsWith(" - Trial Version", _form.Text);
            Assert.True(Get<KryptonRibbonGroupButton>("btnPurchase").Visible);
            Assert.True(Get<KryptonRibbonGroupButton>("btnLoadKey").Visible);
        }

        /// <summary>"12.34 GB (5.6%)", within what the disk may have changed since.</summary>
        private static void AssertSpace(long bytes, long total, string shown)
        {
            // Accepts text such as 512.00 GB (50%) or 12.34 GB (5.6%); each number may differ by
            // up to 0.5 from the one computed here from bytes and total.
            var match = System.Text.RegularExpressions.Regex.Match(shown, @"^(\d+\.\d\d) GB \((\d+(\.\d+)?)%\)$");
            Assert.True(match.Success, shown);
            Assert.InRange(double.Parse(match.Groups[1].Value), bytes / Math.Pow(1024, 3) - 0.5, bytes / Math.Pow(1024, 3) + 0.5);
            Assert.InRange(double.Parse(match.Groups[2].Value), 100.0 * bytes / total - 0.5, 100.0 * bytes / total + 0.5);
        }

        [Fact]
        public void TheDriveListShowsTheFixedDriveReadyToScrub()
        {
            var root = new DriveInfo("/");
            // Single() fails unless the data set holds exactly one row, the root drive /.
            var row = Get<DataSet>("drives1").Tables[0].Rows.Cast<DataRow>().Single();
            Assert.IsType<Icon>(row["Image"]);
            Assert.Equal("/", row["Drive"].ToString());
            Assert.Equal(root.DriveFormat, row["File System"]);
            Assert.Equal("Local Disk", row["Type"]);
            Assert.Equal("Ready to scrub", row["Status"]);
            // Capacity is total bytes over 1024^3, rounded to two places; for example,
            // 500,000,000,000 bytes gives 465.66 GB.
            Assert.Equal(Math.Round(root.TotalSize / Math.Pow(1024, 3), 2) + " GB", row["Capacity"]);
            AssertSpace(root.TotalSize - root.AvailableFreeSpace, root.TotalSize, (string)row["Used"]);
            AssertSpace(root.AvailableFreeSpace, root.TotalSize, (string)row["Free Space"]);
            Assert.True(Get<DataGridView>("dataGridView1").Rows[0].Selected);
        }

        [Fact]
        public void SelectingTheDriveShowsItsDetailsPieAndClusterMap()
        {
            var drive = Get<Drive>("selectedDrive");
            // The labels start at 0 and are filled by the form's redraw, so the test waits for it
            // before reading them.
            App.Until(() => Text("lblTotalSpace") != "0", "the first redraw");

            Assert.Equal(string.Format("{0:n0} bytes", drive.DriveInfo.TotalSize), Text("lblTotalSpace"));
            Assert.Equal("0 bytes", Text("lblWipeArea"));
            Assert.Equal("Ready", Text("lblWipeStatus"));
            Assert.Equal("0%", Text("lblComplete"));
            Assert.NotNull(Get<PictureBox>("pictureBox1").Image);
            var pie = Get<System.Drawing.PieChart.PieChartControl>("pieChart");
            // The pie's values are shares of the drive in percent, so their rounded sum is 100.
            Assert.Equal(100m, Math.Round(pie.Values.Sum()));
            var map = Get<ClusterMap>("clusterMap1");
            Assert.Same(drive, map.Drive);
            App.Until(() => drive.Clusters != null && !drive.IsCalculatingMap, "the cluster map");
            // As in ClusterMapTests, Clusters holds two entries beyond MapSize, and at least one
            // cell shows used space.
            Assert.Equal(drive.MapSize + 2, drive.Clusters.Length);
            Assert.Contains(drive.Clusters, c => c > 0);
        }

        [Fact]
        public void TheRedrawPassesOverADriveWhoseMediumIsGone()
        {
            // Mono's DriveInfo for a mount point that is no longer there, as after an eject
            var gone = (DriveInfo)typeof(DriveInfo).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(string), typeof(string) }, null)
                .Invoke(new object[] { Path.Combine(App.Root, "ejected"), "vfat" });
            // Status is the last of the row's eight columns (index 7, as DriveTests reads it), so
            // it starts as Full version only and the redraw must leave it unchanged.
            var drive = new Drive(gone, new Drives1().Tables[0].Rows.Add(null, gone.Name, "vfat", "", "", "", "Removable Disk", "Full version only"));
            Get<System.Collections.Generic.List<Drive>>("drives").Add(drive);
            // Making it the selected drive means Timer1Tick redraws this drive, and the tick must
            // not throw although its mount point is gone.
            _form.GetType().GetField("selectedDrive", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_form, drive);

            App.Call(_form, "Timer1Tick", null, EventArgs.Empty);
            Assert.Equal("Full version only", drive.Status);
        }

        [Fact]
        public void TheGridMenuFollowsTheRibbonsStartAndStop()
        {
            App.Until(() => Text("lblTotalSpace") != "0", "the first redraw");
            var menu = Get<KryptonContextMenu>("contextGrid");
            var row = Get<DataGridView>("dataGridView1").Rows[0];

            // Before any scrub, opening the menu on the row enables Start and disables Stop;
            // ScrubTests checks the reverse while a scrub runs.
            menu.Show(row);
            Assert.True(Get<KryptonContextMenuItem>("btnContextStart").Enabled);
            Assert.False(Get<KryptonContextMenuItem>("btnContextStop").Enabled);
        }

        [Fact]
        public void AChosenThemeIsCheckedSavedAndInForceAfterARestart()
        {
            App.Click(_form, "color10Black");

            Assert.True(Get<KryptonContextMenuItem>("color10Black").Checked);
            Assert.False(Get<KryptonContextMenuItem>("color7Blue").Checked);
            Assert.Equal(KryptonManager.PaletteOffice2010Black.ToString(), KryptonManager.CurrentGlobalPalette.ToString());
            // Reload re-reads the stored settings, so the next check sees the saved value rather
            // than the one in memory.
            Disk_Scrubber.Properties.Settings.Default.Reload();
            Assert.Equal(typeof(KryptonManager).Namespace + ".PaletteOffice2010Black", Disk_Scrubber.Properties.Settings.Default.Theme);

            App.Click(_form, "color7Silver");
            // Silver is now chosen; putting Theme back to black in memory shows that a newly
            // opened form checks the item named by Settings.Default.Theme.
            Disk_Scrubber.Properties.Settings.Default.Theme = KryptonManager.PaletteOffice2010Black.ToString();
            using (var restarted = App.OpenMain())
            {
                Assert.True(App.Field<KryptonContextMenuItem>(restarted, "color10Black").Checked);
                Assert.False(App.Field<KryptonContextMenuItem>(restarted, "color7Silver").Checked);
            }
        }

        [Fact]
        public void AboutShowsTheProductAndItsVersion()
        {
            string version = null;
            App.OnDialog<About>(about =>
            {
                version = App.Field<Control>(about, "lblVersion").Text;
                App.Click(about, "btnOK");
            });
            App.Click(_form, "btnHelp");
            Assert.Equal("Version: " + typeof(Program).Assembly.GetName().Version.ToString().Substring(0, 5), version);
        }

        [Fact]
        public void PurchaseButtonsOpenThePurchasePage()
        {
            // Mono's shell-execute can't open a web address here and says so (the runtime, not the program).
            Assert.Throws<Win32Exception>(() => App.Call(_form, "toolStrip_Purchase", null, EventArgs.Empty));
            // The trial notice's and the Load License dialog's buy handlers must fail the same
            // way, so all three reach the shell-execute.
            Assert.Throws<Win32Exception>(() => App.Call(new DemoNotice(), "kryptonButton1_Click", null, EventArgs.Empty));
            Assert.Throws<Win32Exception>(() => App.Call(new LoadLicense(), "btnBuy_Click", null, EventArgs.Empty));
        }

        [Fact]
        public void ActivateInTheTrialNoticeOpensLoadLicenseThenCloses()
        {
            var opened = false;
            var notice = new DemoNotice();
            App.OnDialog<DemoNotice>(shown =>
            {
                // This is registered inside the notice's handler, so it is in place before
                // kryptonButton2 opens Load License from within the notice.
                App.OnDialog<LoadLicense>(license => { opened = true; license.Close(); });
                App.Click(shown, "kryptonButton2");
            });
            notice.ShowDialog();
            Assert.True(opened);
            // ShowDialog has returned and the notice is hidden, so the button closed the notice
            // after Load License was shut.
            Assert.False(notice.Visible);
        }

        [Fact]
        public void ExitClosesTheWindowAndStopsARunningScrub()
        {
            var drive = Get<Drive>("selectedDrive");
            App.Click(_form, "btnStart");
            // The test waits for the first pass so that a scrub is really running when Close is
            // clicked.
            App.Until(() => drive.WipeInfo.CurrentWipePass == 1, "the first pass");

            App.Click(_form, "btnClose");

            Assert.False(_form.Visible);
            Assert.False(drive.WipeInfo.IsWiping);
            Assert.Equal("Scrub Stopped", drive.Status);
            // The /EFSTMPWP folder the scrub writes in at the drive root must be gone after exit.
            Assert.False(Directory.Exists("/EFSTMPWP"));
        }

        [Fact]
        public void LabelsFormatBytesSizesAndDurations()
        {
            Assert.Equal("1,234,567,890", App.Call(_form, "GetFormattedNumber", 1234567890L));
            // With one argument, the value is given in the largest fitting unit with no trailing
            // zeros. For example, 5 * 512 * 1024 = 2,621,440 bytes is 2.5 MB, and 5 << 38 = 1.25 *
            // 2^40 is 1.25 TB. With a total, two decimals are kept and the share is added, so 1 TB
            // of 8 TB gives 12.5%.
            Assert.Equal("1.5 KB", App.Call(_form, "GetDriveSpace", 1536L));
            Assert.Equal("2.5 MB", App.Call(_form, "GetDriveSpace", 5L * 512 * 1024));
            Assert.Equal("3 GB", App.Call(_form, "GetDriveSpace", 3L << 30));
            Assert.Equal("1.25 TB", App.Call(_form, "GetDriveSpace", 5L << 38));
            Assert.Equal("512.00 MB (50%)", App.Call(_form, "GetDriveSpace", 512L << 20, 1L << 30));
            Assert.Equal("1.00 TB (12.5%)", App.Call(_form, "GetDriveSpace", 1L << 40, 8L << 40));
            // Under a day the span shows as hh:mm:ss; whole days go in front, as 1 day in the
            // singular and 2 days in the plural.
            Assert.Equal("00:05:07", App.Call(_form, "FormatTimeSpan", new TimeSpan(0, 5, 7)));
            Assert.Equal("1 day 10:00:00", App.Call(_form, "FormatTimeSpan", new TimeSpan(1, 10, 0, 0)));
            Assert.Equal("2 days 03:04:05", App.Call(_form, "FormatTimeSpan", new TimeSpan(2, 3, 4, 5)));
        }
    }
}
