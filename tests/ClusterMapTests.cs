/*
 * Tests the cluster map control and the drive's map computation. Resizing the control sets how
 * many cells the drive maps and starts a recalculation. CalculateClusterLocations turns a cluster
 * bitmap into a used percentage for each cell. A control with no drive paints a cover over the
 * map.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using Disk_Scrubber;
using Disk_Scrubber.DriveSpace;
using Xunit;

namespace DiskScrubber.Tests
{
    public class ClusterMapTests
    {
        [Fact]
        public void AResizeSetsTheMapSizeAndRecalculatesTheVolumeMap()
        {
            var drive = App.NewDrive();
            drive.GetVolumeMap();
            using (var map = new ClusterMap { Drive = drive })
            {
                map.Size = new Size(305, 135);
                Assert.Equal(462, drive.MapSize);

                map.Size = new Size(400, 200);
                Assert.Equal(44 * 21, drive.MapSize);
                // Once the recalculation finishes, Clusters holds two more entries than MapSize:
                // 44 * 21 + 2 = 926 here.
                App.Until(() => drive.Clusters != null && drive.Clusters.Length == 44 * 21 + 2, "the recalculation");
            }
        }

        [Fact]
        public void CalculateClusterLocationsGivesEachCellItsUsedPercentage()
        {
            var drive = App.NewDrive();
            var bits = new BitArray(40);
            for (var i = 0; i < 10; i++) bits[i] = true;
            for (var i = 10; i < 15; i++) bits[i] = true;
            // Fifteen of 40 clusters are used, written straight into the private bitmap. With
            // MapSize 4 each cell covers 40 / 4 = 10 clusters, so cell 0 (clusters 0-9) is 100%,
            // cell 1 (10-19, five used) is 50% and cell 2 is 0%.
            typeof(Drive).GetField("_clusterMap", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(drive, bits);
            drive.MapSize = 4;
            var done = false;
            drive.MapRecalculationDone += (s, e) => done = true;

            drive.CalculateClusterLocations();

            // The done event has already fired by the time the call returns.
            Assert.True(done);
            Assert.False(drive.IsCalculatingMap);
            Assert.Equal(10, drive.MapDensity);
            Assert.Equal(new[] { 100, 50, 0 }, new[] { drive.Clusters[0], drive.Clusters[1], drive.Clusters[2] });
        }

        [Fact]
        public void TheMapIsCoveredWhileNoDriveIsMapped()
        {
            using (var map = new ClusterMap { Size = new Size(305, 135) })
            using (var shot = new Bitmap(305, 135))
            {
                map.DrawToBitmap(shot, new Rectangle(0, 0, 305, 135));
                // With no Drive, the pixel near the corner is not white, so something is painted
                // over the map.
                Assert.NotEqual(Color.White.ToArgb(), shot.GetPixel(6, 6).ToArgb());
            }
        }
    }
}
