/*
 * Draws a drive's cluster occupancy as a grid of 9-pixel cells, one cell per entry of
 * Drive.Clusters in row-major order. A resize works out how many cells fit and pushes that count
 * into Drive.MapSize. If the count changed, it restarts a 500 ms timer, so a burst of resizes
 * triggers one recalculation. The timer tick runs Drive.CalculateClusterLocations on a new thread,
 * and the drive's MapRecalculationDone event makes the control repaint. While no drive is set or a
 * recalculation is running, an overlay covers the grid.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
using System.Security.Principal;
using System.Windows.Forms;
using Disk_Scrubber.DriveSpace;
using Timer = System.Windows.Forms.Timer;

namespace Disk_Scrubber
{
    internal class ClusterMap : UserControl
    {
        private const string _waitingString = @"RECALCULATING";
        /// <summary>
        /// Shown instead of _waitingString when the current user is not in the Administrator role.
        /// </summary>
        private const string _accessString = @"Must run as admin";
        // Render variables
        private readonly Pen _borderPen = new Pen(Brushes.DarkGray);
        private readonly Pen _gridPen = new Pen(Brushes.LightGray);
        private readonly Brush _lightBrush = new SolidBrush(Color.FromArgb(230, Color.Pink));
        private readonly Brush _darkBrush = new SolidBrush(Color.FromArgb(230, Color.Red));
        private readonly Brush _emptyBrush = Brushes.White;
        private readonly Font _waitingFont = new Font("Times New Roman", 24, FontStyle.Bold);
        private readonly Brush _waitingBrush = new SolidBrush(Color.FromArgb(250, Color.Black));
        private readonly Brush _overlayBrush = new SolidBrush(Color.FromArgb(120, Color.LightGray));
        /// <summary>
        /// Grid size in whole cells. ClusterMap_Resize sets these and the paint handler reads them.
        /// </summary>
        private int _clusterWidth;
        private int _clusterHeight;
        private Drive _drive;
        /// <summary>
        /// Kept so the next timer tick can abort a recalculation that is still running.
        /// </summary>
        private Thread _recalcThread = null;

        public ClusterMap()
        {
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, 
                true);
        }

        public int MapSize { get; set; }
        /// <summary>
        /// The setter unsubscribes from the old drive before switching, so a replaced drive can no
        /// longer invalidate this control. The resize call then sizes the new drive's map and
        /// repaints.
        /// </summary>
        public Drive Drive
        {
            get { return _drive; }
            set
            {
                if (_drive != null)
                {
                    _drive.MapRecalculationDone -= _drive_MapRecalculationDone;
                }
                _drive = value;
                if (_drive != null)
                {
                    _drive.MapRecalculationDone += _drive_MapRecalculationDone;
                }
                ClusterMap_Resize(null, null);
            }
        }     

        private void ClusterMap_Paint(object sender, PaintEventArgs e)
        {
            Graphics gfx = e.Graphics;

            var gridW = Width - 4;
            var gridH = Height - 4;
            // A 4-pixel margin is reserved around the grid, and the border is the usable width
            // rounded down to whole cells plus 2. For example, Width 305 gives gridW 301; 301 % 9
            // = 4, so the border is 297 + 2 = 299 wide.
            gfx.DrawRectangle(_borderPen, 1, 1, gridW - (gridW % 9) + 2, gridH - (gridH % 9) + 2);

            for (int y = 0; y < _clusterHeight; y++)
            {
                for (int x = 0; x < _clusterWidth; x++)
                {
                    // Starts as the empty brush, which a cell keeps when there is no drive or no
                    // cluster data for it.
                    Brush theBrush = _emptyBrush;
                    // Each cell is a 9-pixel square starting at (2, 2). Its fill is the 7x7
                    // interior one pixel inside, so the grid lines stay visible.
                    gfx.DrawRectangle(_gridPen, 2 + x*9, 2 + y*9, 9, 9);
                    // The index is the row-major position y*_clusterWidth + x; for example, on a
                    // 33-wide grid the cell at x=4, y=2 reads index 70. The length check keeps
                    // cells beyond the array from reading past its end.
                    if (Drive != null && Drive.Clusters != null && Drive.Clusters.Length > y*_clusterWidth + x)
                    {
                        var usedPercent = Drive.Clusters[y*_clusterWidth + x];
                        // Nonzero values up to 99 paint light, values above 99 paint dark, and 0
                        // paints empty.
                        if (usedPercent <= 99 && usedPercent != 0)
                        {
                            theBrush = _lightBrush;
                        }
                        else if (usedPercent > 99)
                        {
                            theBrush = _darkBrush;
                        }
                        else
                        {
                            theBrush = _emptyBrush;
                        }
                    }
                    gfx.FillRectangle(theBrush, 3 + x * 9, 3 + y * 9, 7, 7);
                }
            }

            // The overlay is drawn after the grid so it greys the grid out. The role check runs on
            // every paint that shows the overlay.
            if (Drive == null || Drive.IsCalculatingMap)
            {
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                bool isAdmin = new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
                identity.Dispose();
                if (isAdmin)
                {
                    gfx.FillRectangle(_overlayBrush, 0, 0, Width, Height);
                    Size s = gfx.MeasureString(_waitingString, _waitingFont).ToSize();
                    gfx.DrawString(_waitingString, _waitingFont, _waitingBrush,
                        Width / 2 - s.Width / 2, Height / 2 - s.Height / 2);
                }
                else
                {
                    gfx.FillRectangle(_overlayBrush, 0, 0, Width, Height);
                    Size s = gfx.MeasureString(_accessString, _waitingFont).ToSize();
                    gfx.DrawString(_accessString, _waitingFont, _waitingBrush,
                        Width / 2 - s.Width / 2, Height / 2 - s.Height / 2);
                }
            }
        }

        private void ClusterMap_Resize(object sender, EventArgs e)
        {
            var gridW = Width - 4;
            var gridH = Height - 4;
            // Counts whole 9-pixel cells inside the 4-pixel margin. For example, 305x135 gives 33
            // columns and 14 rows.
            _clusterWidth = (gridW - (gridW% 9))/9;
            _clusterHeight = (gridH - (gridH%9))/9;

            if (Drive != null)
            {
                var oldSize = Drive.MapSize;

                // With the 33x14 example above, the drive is asked for 462 entries.
                Drive.MapSize = _clusterWidth*_clusterHeight;

                if (oldSize != Drive.MapSize)
                {
                    // Stopping and then starting restarts the 500 ms countdown, so a drag that
                    // keeps changing the size recalculates only once, 500 ms after it settles.
                    timerRedraw.Stop();
                    timerRedraw.Start();
                }

            }

            // Invalidates at once so the grid redraws at the new size even while the recalculation
            // is still pending.
            _drive_MapRecalculationDone(null, null);
        }

        private void _drive_MapRecalculationDone(object sender, EventArgs e)
        {
            Invalidate();
        }

        private void timerRedraw_Tick(object sender, EventArgs e)
        {
            // Any earlier recalculation thread is aborted before a new one starts, so only the
            // latest map size is computed.
            if (_recalcThread != null)
            {
                _recalcThread.Abort();
            }

            if (Drive != null)
            {
                _recalcThread = new Thread(Drive.CalculateClusterLocations);
                _recalcThread.Start();
            }

            // Stopping the timer makes it one-shot. Only a size change in ClusterMap_Resize starts
            // it again.
            timerRedraw.Stop();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The timer starts enabled, so the first tick comes 500 ms after construction and starts a
        /// recalculation if a drive is set by then.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            timerRedraw = new Timer(components);
            SuspendLayout();
            // 
            // timerRedraw
            // 
            timerRedraw.Enabled = true;
            timerRedraw.Interval = 500;
            timerRedraw.Tick += timerRedraw_Tick;
            // 
            // ClusterMap
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Name = "ClusterMap";
            Size = new Size(305, 135);
            Paint += ClusterMap_Paint;
            Resize += ClusterMap_Resize;
            ResumeLayout(false);
        }

        private IContainer components;
        private Timer timerRedraw;
    }
}
