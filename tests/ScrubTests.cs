/*
 * Runs real scrubs of the root drive from the main form. It checks progress, labels, the trial
 * limit, stopping and removal of the /EFSTMPWP folder. The scrub runs in the background, so the
 * tests wait with App.Until and call Timer1Tick by hand wherever labels must be current before
 * they are read. A second class tests Drive.Calculate on its own.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Disk_Scrubber;
using Disk_Scrubber.DriveSpace;
using Xunit;

namespace DiskScrubber.Tests
{
    public class ScrubTests : IDisposable
    {
        private readonly Disk_Scrubber.DiskScrubber _form;
        private readonly Drive _drive;

        public ScrubTests()
        {
            App.Start();
            _form = App.OpenMain();
            _drive = App.Field<Drive>(_form, "selectedDrive");
        }

        public void Dispose()
        {
            _form.Dispose();
        }

        private string Text(string label)
        {
            return App.Field<Control>(_form, label).Text;
        }

        /// <summary>The output thread sets the final percentage last, once the scrub has ended.</summary>
        private void UntilEndedAt(double percent)
        {
            // The percentage is compared exactly, so the scrub must end on precisely that value.
            App.Until(() => !_drive.WipeInfo.IsWiping && _drive.WipeInfo.WipeTotalPercent == percent, "the scrub to end at " + percent + "%");
        }

        [Fact]
        public void ASinglePassRunsCipherToCompletion()
        {
            App.Click(_form, "btnWipe1");
            // With one pass under way, a manual tick copies the current operation into the labels.
            App.Until(() => _drive.WipeInfo.CurrentWipePass == 1, "the first pass");
            App.Call(_form, "Timer1Tick", null, EventArgs.Empty);
            Assert.Equal("Writing 0's to free space", Text("lblOperation"));
            UntilEndedAt(100d);
            // One more tick after the end makes the labels show the finished state.
            App.Call(_form, "Timer1Tick", null, EventArgs.Empty);

            Assert.Equal("100%", Text("lblComplete"));
            Assert.Equal("Complete", Text("lblWipeETA"));
            Assert.False(Directory.Exists("/EFSTMPWP"));
            // Audit entries are pipe-separated, and both the start and the finish must be logged
            // for drive /.
            Assert.Contains(Program.Statistic.Audits, a => a.Contains("|Start Scrub|/|"));
            Assert.Contains(Program.Statistic.Audits, a => a.Contains("|Finish Scrub|/|"));
        }

        [Fact]
        public void TheTrialStopsATriplePassAfterTheFirst()
        {
            // With the redraw timer stopped, no Timer1Tick runs, so the status read below is set
            // without it.
            App.Field<Timer>(_form, "redrawTimer").Stop();
            App.Click(_form, "btnStart");
            App.Until(() => _drive.WipeInfo.CurrentWipePass == 1, "the first pass");
            // The trial ends a three-pass scrub after its first pass, at one third, which is 33%.
            UntilEndedAt(33d);

            Assert.Equal("Trial Version - terminated after 1st pass", _drive.Status);
            Assert.False(Directory.Exists("/EFSTMPWP"));
        }

        [Fact]
        public void StopKillsCipherAndCleansUpAndTheGridMenuFollows()
        {
            var menu = App.Field<KryptonContextMenu>(_form, "contextGrid");
            var row = App.Field<DataGridView>(_form, "dataGridView1").Rows[0];
            App.Click(_form, "btnContextStart");
            // The test also waits for the folder, so Stop has something to remove.
            App.Until(() => _drive.WipeInfo.CurrentWipePass == 1 && Directory.Exists("/EFSTMPWP"), "the first pass");
            App.Call(_form, "Timer1Tick", null, EventArgs.Empty);
            menu.Show(row);
            Assert.False(App.Field<KryptonContextMenuItem>(_form, "btnContextStart").Enabled);
            Assert.True(App.Field<KryptonContextMenuItem>(_form, "btnContextStop").Enabled);

            App.Click(_form, "btnContextStop");

            // Stop takes effect at once: these checks hold right after the click, with no wait.
            Assert.False(_drive.WipeInfo.IsWiping);
            Assert.Equal("Scrub Stopped", _drive.Status);
            Assert.False(Directory.Exists("/EFSTMPWP"));
        }
    }

    /// <summary>
    /// Calls Drive.Calculate on a drive from App.NewDrive, without any form.
    /// </summary>
    public class DriveTests
    {
        [Fact]
        public void CalculateSplitsTheDriveIntoUsedAndFreeAndIsReady()
        {
            var drive = App.NewDrive();
            drive.Calculate();

            // Used, free and wipe space are percentages of the drive and add up to 100.
            Assert.Equal(100m, Math.Round(drive.UsedSpace + drive.FreeSpace + drive.WipeSpace, 6));
            Assert.True(drive.FreeSpace > 0 && drive.UsedSpace > 0);
            Assert.Equal("Ready", drive.Status);
            // Column 7 of the drive's grid row holds its status.
            Assert.Equal("Ready", drive.DriveRow[7]);
        }

        [Fact]
        public void WhileWipingTheStatusShowsProgressThatNeverGoesBack()
        {
            var drive = App.NewDrive();
            // started, before cipher names its first pass
            drive.WipeInfo = new WipeInfo { IsWiping = true, WipePasses = 3, CurrentWipePass = 0, WipeStartTime = DateTime.Now };
            drive.Calculate();
            // Before the first pass is named, progress is 0%.
            Assert.Equal(0d, drive.WipeInfo.WipeTotalPercent);

            drive.WipeInfo.CurrentWipePass = 2;
            drive.Calculate();
            // Pass 2 of 3 means one pass is done: 1 / 3 is 33.33% to two places.
            Assert.Equal("Scrubbing - 33.33%", drive.Status);

            drive.WipeInfo.CurrentWipePass = 1;
            drive.Calculate();
            // Going back to pass 1 keeps 33.33% rather than dropping to 0%.
            Assert.Equal(33.33d, drive.WipeInfo.WipeTotalPercent);
        }
    }
}
