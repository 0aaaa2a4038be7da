/*
 * Lists the machine's fixed and removable drives in a grid and lets the user scrub the selected
 * one with one, two or three passes. The grid is bound to a typed dataset, and a parallel list of
 * Drive objects keeps each one paired with its DataRow. Load applies the saved theme, fills the
 * dataset, closes the splash screen and then starts a 500 ms timer. On each tick the timer
 * refreshes every ready drive and copies the selected drive's space and wipe figures into labels,
 * ribbon buttons and a pie chart. The license state decides whether removable drives can be
 * scrubbed and whether the trial markings appear.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Media;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Disk_Scrubber.DriveSpace;
using Disk_Scrubber.Properties;

using ComponentFactory.Krypton.Toolkit;
using ComponentFactory.Krypton.Ribbon;
using System.Drawing.PieChart;
using System.Drawing.Drawing2D;

namespace Disk_Scrubber
{
	/// <summary>
	/// Main window: it owns the drive list, the current selection and every control that shows a
	/// drive's state.
	/// </summary>
	internal class DiskScrubber : KryptonForm
	{
        #region Shell

        /// <summary>
        /// SHGetFileInfo fills this by reference, so field order and the fixed 260 and 80 character
        /// buffers set the size that Marshal.SizeOf reports to the call.
        /// </summary>
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public IntPtr iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        private class Win32
        {
            /// <summary>
            /// Flags are combined with bitwise OR; because SHGFI_LARGEICON is 0, SHGFI_ICON |
            /// SHGFI_LARGEICON equals SHGFI_ICON alone and yields the large icon.
            /// </summary>
            public const uint SHGFI_ICON = 0x100;
            public const uint SHGFI_LARGEICON = 0x0; // large icon
            public const uint SHGFI_SMALLICON = 0x1; // small icon

            [DllImport("shell32.dll")]
            public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags);                 

            /// <summary>
            /// Icon.FromHandle does not take ownership of a shell icon handle, so a handle returned
            /// by SHGetFileInfo has to be released here once it has been copied.
            /// </summary>
            [DllImport("user32.dll")]
            public static extern bool DestroyIcon(IntPtr hIcon);
        }

        [DllImport("kernel32.dll", EntryPoint = "GetDriveType", CharSet = CharSet.Auto)]
        public static extern int GetDriveType(string lpRootPathName);

        /// <summary>
        /// One shared buffer serves every SHGetFileInfo call, and each call overwrites it, so hIcon
        /// must be read straight after the call that filled it.
        /// </summary>
        private SHFILEINFO shinfo;
        
        #endregion

        #region Member Data

        /// <summary>
        /// Alpha 90 makes the pie slices semi-transparent; the legends reuse these colors with the
        /// alpha replaced by 160.
        /// </summary>
        private Color _ColorUsed = Color.FromArgb(90, Color.Red);
        private Color _ColorFree = Color.FromArgb(90, Color.Yellow);
        private Color _ColorWipe = Color.FromArgb(90, Color.Blue);
        
        /// <summary>
        /// One Drive per grid row, in the same order the rows were added; each Drive keeps its
        /// DataRow so a selected grid row can be traced back to its Drive.
        /// </summary>
        private List<Drive> drives = new List<Drive>();
        /// <summary>
        /// Stays null until a row is selected. Start and Stop call it without a check, relying on
        /// their buttons being enabled only by BindUI or Timer1Tick once a drive is selected.
        /// </summary>
        private Drive selectedDrive = null;

        #endregion

        #region Designer Fields

        private System.ComponentModel.IContainer components;
        private ComponentFactory.Krypton.Toolkit.KryptonManager kryptonManager1;
        private System.Windows.Forms.Timer redrawTimer;
        private System.Windows.Forms.PictureBox pictureBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblWipeArea;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblFreeSpace;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblUsedSpace;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel6;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblWipeETA;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblWipeStart;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblWipeStatus;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblTotalSpace;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel7;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel8;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblWipeTime;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel10;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel9;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblComplete;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblOperation;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbon kryptonRibbon;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonTab kryptonRibbonTab1;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup kryptonRibbonGroup2;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple kryptonRibbonGroupTriple2;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton btnStart;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup kryptonRibbonGroup3;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple kryptonRibbonGroupTriple3;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonTab kryptonRibbonTab5;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup kryptonRibbonGroup5;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple kryptonRibbonGroupTriple5;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton btnHelp;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton kryptonRibbonGroupButton13;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonTab kryptonRibbonTab4;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton btnLoadKey;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton btnPurchase;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton btnStop;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton kryptonRibbonGroupButton1;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenu contextWipe;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems kryptonContextMenuItems5;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem btnWipe1;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem btnWipe2;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem btnWipe3;
        private ComponentFactory.Krypton.Toolkit.KryptonGroup kryptonGroup1;
        private Drives1 drives1;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenu contextThemes;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems kryptonContextMenuItems1;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem color10Blue;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem color10Silver;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem color10Black;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems kryptonContextMenuItems2;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems kryptonContextMenuItems3;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems kryptonContextMenuItems4;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem color7Blue;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem color7Silver;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem color7Black;
        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainer1;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem btnClose;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView dataGridView1;
        private System.Windows.Forms.BindingSource drivesBindingSource1;
        private System.Windows.Forms.BindingSource drives1BindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenu contextGrid;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems kryptonContextMenuItems6;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem btnContextStart;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem btnContextStop;
        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainer2;
        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainer3;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderDriveMap;
        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup3;
        private ColorLegend colorLegend3;
        private ColorLegend colorLegend2;
        private ColorLegend colorLegend1;
        private System.Drawing.PieChart.PieChartControl pieChart;
        private ClusterMap clusterMap1;
        private System.Windows.Forms.DataGridViewImageColumn imageDataGridViewImageColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn driveDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn typeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn fileSystemDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn capacityDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn usedDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn freeSpaceDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn statusDataGridViewTextBoxColumn;

        #endregion

        #region Constructor
		
        /// <summary>
        /// Only builds the controls; drives, theme and license state are handled in the Load event.
        /// </summary>
        public DiskScrubber()
		{
			InitializeComponent();
		}
		
        #endregion


        /// <summary>
        /// Order matters: the theme is applied before the change handler is attached, the dataset
        /// is filled before the grid refresh, the window is shown before the trial notice, and the
        /// timer starts last so its ticks find a populated drive list.
        /// </summary>
        private void DiscScrubber_Load(object sender, EventArgs e)
        {
            try
            {
                // The Theme setting holds a type name that is created by reflection from the
                // Krypton assembly; any exception from a bad or unknown name is swallowed so
                // startup continues.
                kryptonManager1.GlobalPalette = (IPalette)Assembly.GetAssembly(typeof(KryptonManager)).CreateInstance(Disk_Scrubber.Properties.Settings.Default.Theme);
            }
            catch { }
            
            // Attached after the startup assignment, so applying the saved theme does not save it
            // again; later theme changes are saved and ticked in the menu by the handler.
            KryptonManager.GlobalPaletteChanged += new EventHandler(KryptonManager_GlobalPaletteChanged);
            
            // Ticks the theme menu item that matches the palette now in effect.
            ChangeColor();
            
            pieChart.Font = new Font("Arial", 10);
            pieChart.ForeColor = SystemColors.WindowText;
            pieChart.LeftMargin = 10;
            pieChart.RightMargin = 10;
            pieChart.TopMargin = 10;
            pieChart.BottomMargin = 10;
            pieChart.SliceRelativeHeight = 0.25f;
            pieChart.InitialAngle = -90.0f;

            // Fills the grid and, when exactly one drive is listed, selects it right away.
            LoadDrives();

            // set legend colors
            colorLegend1.Brush = new SolidBrush(Color.FromArgb(160, this._ColorFree));
            // FromArgb(160, color) keeps the RGB of the slice color and raises its alpha, so each
            // legend swatch is a stronger version of its slice.
            colorLegend2.Brush = new SolidBrush(Color.FromArgb(160, this._ColorUsed));
            colorLegend3.Brush = new SolidBrush(Color.FromArgb(160, this._ColorWipe));

            // set legend text
            colorLegend1.Text = "- Free space";
            colorLegend2.Text = "- Used space";
            colorLegend3.Text = "- Wipe space";

            // Redraws the grid so the rows just added by LoadDrives are displayed.
            dataGridView1.Refresh();

            // The splash screen closes only after the drives are loaded, so the main window first
            // appears already filled in.
            SplashForm.CloseForm();
            Show();

            // The notice is modal and shown after Show, so it opens over the visible main window
            // and blocks until closed.
            if (!Program.Settings.ValidKey)
            {
                new DemoNotice().ShowDialog();
            }

            // add trial version mark to form title.
            if (!Program.Settings.ValidKey)
            {
                // toolStrip_LoadKey later removes exactly this suffix, so the two strings must
                // stay identical.
                this.Text += " - Trial Version";
            }
            else
            {
                this.btnPurchase.Visible = false;
                this.btnLoadKey.Visible = false;
            }

            // The interval (500 ms) and the Timer1Tick handler are set in InitializeComponent.
            redrawTimer.Start();
        }



		#region Color Events

		/// <summary>
		/// Clears all six ticks first so exactly one stays checked, then maps the clicked item to
		/// its built-in palette. Saving the choice is left to KryptonManager_GlobalPaletteChanged.
		/// </summary>
		private void colorSelected(object sender, EventArgs e)
		{
            this.color10Black.Checked = false;
            this.color10Blue.Checked = false;
            this.color10Silver.Checked = false;
            this.color7Black.Checked = false;
            this.color7Blue.Checked = false;
            this.color7Silver.Checked = false;

            if (sender == this.color10Black)
            {
                kryptonManager1.GlobalPaletteMode = PaletteModeManager.Office2010Black;
            }
            else if (sender == this.color10Blue)
            {
                kryptonManager1.GlobalPaletteMode = PaletteModeManager.Office2010Blue;
            }
            else if (sender == this.color10Silver)
            {
                kryptonManager1.GlobalPaletteMode = PaletteModeManager.Office2010Silver;
            }
            else if (sender == this.color7Black)
            {
                kryptonManager1.GlobalPaletteMode = PaletteModeManager.Office2007Black;
            }
            else if (sender == this.color7Blue)
            {
                kryptonManager1.GlobalPaletteMode = PaletteModeManager.Office2007Blue;
            }
            else if (sender == this.color7Silver)
            {
                kryptonManager1.GlobalPaletteMode = PaletteModeManager.Office2007Silver;
            }

            ((KryptonContextMenuItem)sender).Checked = true;
		}
        
        #endregion
		
        #region Menu Strip Events

        /// <summary>
        /// Shows the About dialog modally.
        /// </summary>
        void toolStrip_About(object sender, EventArgs e)
        {
            About abt = new About();
            abt.ShowDialog();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosing, which stops any running wipes.
            Close();
        }


        /// <summary>
        /// Stops every listed drive's wipe, whether or not it is running; closing is never
        /// cancelled.
        /// </summary>
        private void DiscScrubber_FormClosing(object sender, FormClosingEventArgs e)
        {
            // stop activity on drives if any.
            foreach (Drive drv in drives)
                drv.StopWipe();

        }

		/// <summary>
		/// After the modal dialog closes, ValidKey is read again. On success the timer is paused
		/// while LoadDrives rebuilds the table, so no tick runs against half-built rows, and
		/// removable drives are re-listed as ready to scrub.
		/// </summary>
		void toolStrip_LoadKey(object sender , EventArgs e)
		{
			LoadLicense key = new LoadLicense();
			key.ShowDialog();

			if (Program.Settings.ValidKey)
			{
				this.redrawTimer.Stop();
                // Replace does nothing if the suffix is not in the title.
                this.Text = this.Text.Replace(" - Trial Version", "");
                this.btnPurchase.Visible = false;
                this.btnLoadKey.Visible = false;

				this.LoadDrives();
				this.redrawTimer.Start();
			}
		}

		/// <summary>
		/// Opens the vendor's purchase page through the shell's default handler.
		/// </summary>
		void toolStrip_Purchase(object sender , EventArgs e)
		{
			Process.Start("http://www.vendor.example/Products.aspx?Product=DiskScrubber&Tab=Purchase");
		}
        #endregion

        #region Events

        /// <summary>
        /// Persists the palette's ToString text as the Theme setting. Load passes that text to
        /// CreateInstance, so the round trip works only if ToString gives a type name the Krypton
        /// assembly can resolve.
        /// </summary>
        void KryptonManager_GlobalPaletteChanged(object sender , EventArgs e)
        {
            Disk_Scrubber.Properties.Settings.Default.Theme = KryptonManager.CurrentGlobalPalette.ToString();
            Disk_Scrubber.Properties.Settings.Default.Save();

            ChangeColor();
        }

        /// <summary>
        /// Copies the ribbon buttons' enabled state at the moment the menu opens, so the context
        /// menu always matches what Timer1Tick and BindUI last set.
        /// </summary>
        private void contextGrid_Opened(object sender, EventArgs e)
        {
            this.btnContextStart.Enabled = this.btnStart.Enabled;
            this.btnContextStop.Enabled = this.btnStop.Enabled;
        }

        /// <summary>
        /// RowIndex -1 is the header row and is ignored. Selecting the clicked row first raises
        /// RowStateChanged, which makes it selectedDrive before the menu opens, so Start and Stop
        /// act on the drive under the pointer.
        /// </summary>
        private void dataGridView1_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex == -1)
                return;

            ((KryptonDataGridView)sender).Rows[e.RowIndex].Selected = true;

            if (e.Button == MouseButtons.Right && e.RowIndex > -1)
            {
                this.contextGrid.Show(((KryptonDataGridView)sender).SelectedRows[0]);
            }
        }

        /// <summary>
        /// Called to refresh the status of the drives.
        /// </summary>
        private void Timer1Tick(object sender, EventArgs e)
        {
            // a drive that is no longer ready (its medium removed) throws on every size read
            foreach (Drive drv in this.drives)
                if (drv.DriveInfo.IsReady)
                    drv.Calculate();

            // With no selection, or with the selected drive's medium gone, the labels keep their
            // last values.
            if (selectedDrive == null || !selectedDrive.DriveInfo.IsReady)
                return;

            // Used space here is TotalSize minus TotalFreeSpace, while the grid uses
            // AvailableFreeSpace, so the two can differ under disk quotas. Example:
            // 500,000,000,000 total and 120,000,000,000 free gives "380,000,000,000 bytes".
            lblUsedSpace.Text = GetFormattedNumber(this.selectedDrive.DriveInfo.TotalSize - this.selectedDrive.DriveInfo.TotalFreeSpace) + " bytes";
            lblFreeSpace.Text = GetFormattedNumber(this.selectedDrive.DriveInfo.TotalFreeSpace) + " bytes";
            lblWipeArea.Text = GetFormattedNumber(this.selectedDrive.WipeSpaceBytes) + " bytes";
            lblTotalSpace.Text = GetFormattedNumber(this.selectedDrive.DriveInfo.TotalSize) + " bytes";
            lblWipeStatus.Text = selectedDrive.Status;

            // buttons
            this.btnStop.Enabled = this.selectedDrive.WipeInfo.IsWiping;
            // Exactly one of Start and Stop is enabled, depending on whether a wipe is running.
            this.btnStart.Enabled = !this.selectedDrive.WipeInfo.IsWiping;

            // LoadDrives gives removable drives this exact status in trial mode; the string must
            // match it character for character to keep Start disabled.
            if (this.selectedDrive.Status == "Full version only")
                this.btnStart.Enabled = false;

            if (this.selectedDrive.WipeInfo.IsWiping)
            {
                lblWipeStart.Text = this.selectedDrive.WipeInfo.WipeStartTime.ToShortTimeString();
                // Elapsed time is recomputed from the start time on every tick, so it advances
                // every 500 ms.
                lblWipeTime.Text = FormatTimeSpan(DateTime.Now - this.selectedDrive.WipeInfo.WipeStartTime);
                lblWipeETA.Text = FormatTimeSpan(this.selectedDrive.WipeInfo.WipeETA);
                // Passes 1 to 3 each have a description; any other value leaves the previous text
                // in place.
                switch (this.selectedDrive.WipeInfo.CurrentWipePass)
                {
                    case 1:
                        lblOperation.Text = "Writing 0's to free space";
                        break;
                    case 2:
                        lblOperation.Text = "Writing 1's to free space";
                        break;
                    case 3:
                        lblOperation.Text = "Writing random numbers to free space";
                        break;
                }

                lblComplete.Text = this.selectedDrive.WipeInfo.WipeTotalPercent + "%";
            }
            else
            {
                if (this.selectedDrive.WipeInfo.IsWiping == false)
                {
                    // When no wipe is running, the percentage selects the text: 0 shows "..."
                    // everywhere, 100 shows "Complete" with the duration from start to end, and a
                    // value such as 45 shows "Stopped".
                    lblWipeStart.Text = this.selectedDrive.WipeInfo.WipeTotalPercent > 0 ? this.selectedDrive.WipeInfo.WipeStartTime.ToShortTimeString() : "...";
                    lblWipeTime.Text = this.selectedDrive.WipeInfo.WipeTotalPercent > 0 ? FormatTimeSpan(this.selectedDrive.WipeInfo.WipeEndTime - this.selectedDrive.WipeInfo.WipeStartTime) : "...";
                    lblWipeETA.Text = this.selectedDrive.WipeInfo.WipeTotalPercent == 100 ? "Complete" : this.selectedDrive.WipeInfo.WipeTotalPercent > 0 ? "Stopped" : "...";
                    lblOperation.Text = this.selectedDrive.Status;
                }

                lblComplete.Text = this.selectedDrive.WipeInfo.WipeTotalPercent + "%";
            }


            // The wipe slice appears only when WipeSpace is above 1; otherwise the chart has two
            // slices and two colors and tooltips to match.
            if (this.selectedDrive.WipeSpace > 1)
            {
                pieChart.Values = new decimal[] { selectedDrive.UsedSpace, selectedDrive.FreeSpace, selectedDrive.WipeSpace };
                pieChart.Colors = new Color[] { this._ColorUsed, this._ColorFree, this._ColorWipe };
                // New zero-filled arrays, one entry per slice, so no slice is pulled out of the
                // pie.
                pieChart.SliceRelativeDisplacements = new float[3];
                pieChart.Texts = new string[3] { "", "", "" };
                pieChart.ToolTips = new string[3] { "Space used on drive", "Free Space", "Wipe Area" };
            }
            else
            {
                pieChart.Values = new decimal[] { selectedDrive.UsedSpace, selectedDrive.FreeSpace };
                pieChart.Colors = new Color[] { this._ColorUsed, this._ColorFree };
                pieChart.SliceRelativeDisplacements = new float[2];
                pieChart.Texts = new string[3] { "", "", "" };
                pieChart.ToolTips = new string[2] { "Space used on drive", "Free Space" };
            }
        }

        /// <summary>
        /// Rebuilds the grid table from DriveInfo.GetDrives. Only fixed and removable drives are
        /// listed, and any drive that throws while being read is skipped by the catch.
        /// </summary>
        private void LoadDrives()
        {
            // Clears the previous rows before re-adding drives, because this also runs after a
            // license key is loaded.
            drives1.Tables[0].Rows.Clear();

            System.IO.DriveInfo[] SysDrives = System.IO.DriveInfo.GetDrives();

            Icon nIcon;

            foreach (System.IO.DriveInfo DrvInfo in SysDrives)
            {
                // DriveInfo throws when a drive is not ready (for example an empty card reader) as
                // soon as its format or sizes are read, and the catch then drops that drive.
                try
                {
                    // Gets infomation about the drive.
                    Win32.SHGetFileInfo(DrvInfo.RootDirectory.ToString(), 0, ref shinfo, (uint)Marshal.SizeOf(shinfo),
                                                    Win32.SHGFI_ICON | Win32.SHGFI_SMALLICON);

                    // load defaults icons for drive.
                    nIcon = Icon.FromHandle(shinfo.hIcon);

                    // if the drive is a fixed drive, scrub it.
                    if (DrvInfo.DriveType == System.IO.DriveType.Fixed)
                    {
                        // Values are positional and must follow the column order of the dataset
                        // table. Capacity is formatted without a percentage; used and free include
                        // one, based on AvailableFreeSpace.
                        drives1.Tables[0].Rows.Add(new object[] {
																nIcon,																															//icon
																DrvInfo.RootDirectory,			            								//drive
																DrvInfo.DriveFormat,																	    	//drive format
																this.GetDriveSpace(DrvInfo.TotalSize),															//capacity
																this.GetDriveSpace((DrvInfo.TotalSize - DrvInfo.AvailableFreeSpace), DrvInfo.TotalSize),//used
																this.GetDriveSpace((DrvInfo.AvailableFreeSpace), DrvInfo.TotalSize),					//free space
																this.NiceDriveName(DrvInfo.DriveType),															//type
                                                                "Ready to scrub"
                        });

                        // The row just added is the last one, and the Drive is tied to it so later
                        // selection lookups find this object.
                        this.drives.Add(new Drive(DrvInfo, drives1.Tables[0].Rows[drives1.Tables[0].Rows.Count - 1]));
                    }
                    else if (DrvInfo.DriveType == System.IO.DriveType.Removable && (!Program.Settings.ValidKey))
                    {
                        drives1.Tables[0].Rows.Add(new object[] {
																														nIcon,																															//icon
																														DrvInfo.RootDirectory,			            								//drive
																														DrvInfo.DriveFormat,																	    	//drive format
																														this.GetDriveSpace(DrvInfo.TotalSize),															//capacity
																														this.GetDriveSpace((DrvInfo.TotalSize - DrvInfo.AvailableFreeSpace), DrvInfo.TotalSize),//used
																														this.GetDriveSpace((DrvInfo.AvailableFreeSpace), DrvInfo.TotalSize),					//free space
																														this.NiceDriveName(DrvInfo.DriveType),															//type
                                                                                        "Full version only"
						});

                        this.drives.Add(new Drive(DrvInfo, drives1.Tables[0].Rows[drives1.Tables[0].Rows.Count - 1]));
                    }
                    else if (DrvInfo.DriveType == System.IO.DriveType.Removable && (Program.Settings.ValidKey))
                    {
                        drives1.Tables[0].Rows.Add(new object[] {
																														nIcon,																															//icon
																														DrvInfo.RootDirectory,			            								//drive
																														DrvInfo.DriveFormat,																	    	//drive format
																														this.GetDriveSpace(DrvInfo.TotalSize),															//capacity
																														this.GetDriveSpace((DrvInfo.TotalSize - DrvInfo.AvailableFreeSpace), DrvInfo.TotalSize),//used
																														this.GetDriveSpace((DrvInfo.AvailableFreeSpace), DrvInfo.TotalSize),					//free space
																														this.NiceDriveName(DrvInfo.DriveType),															//type
                                                                                        "Ready to scrub"
						});

                        this.drives.Add(new Drive(DrvInfo, drives1.Tables[0].Rows[drives1.Tables[0].Rows.Count - 1]));
					}
                }
                catch { }
			}

			// A lone drive is selected automatically, and the handler is called directly so the
			// details panel fills at once; it does not read its arguments, so passing nulls is
			// fine.
			if(dataGridView1.Rows.Count == 1)
			{
				dataGridView1.Rows[0].Selected = true;
				dataGridView1_RowStateChanged(null , null);
			}
        }
        
        #endregion
		#region Screen Color
		
        /// <summary>
        /// Compares the current palette's text form with each built-in Office palette; a palette
        /// that matches none leaves every item unticked.
        /// </summary>
        private void ChangeColor()
		{
			this.color10Black.Checked = false;
			this.color10Blue.Checked = false;
			this.color10Silver.Checked = false;
			this.color7Black.Checked = false;
			this.color7Blue.Checked = false;
			this.color7Silver.Checked = false;

            if (KryptonManager.CurrentGlobalPalette.ToString() == KryptonManager.PaletteOffice2010Black.ToString())
				this.color10Black.Checked = true;
            else if (KryptonManager.CurrentGlobalPalette.ToString() == KryptonManager.PaletteOffice2010Blue.ToString())
				this.color10Blue.Checked = true;
            else if (KryptonManager.CurrentGlobalPalette.ToString() == KryptonManager.PaletteOffice2010Silver.ToString())
				this.color10Silver.Checked = true;
            else if (KryptonManager.CurrentGlobalPalette.ToString() == KryptonManager.PaletteOffice2007Black.ToString())
				this.color7Black.Checked = true;
            else if (KryptonManager.CurrentGlobalPalette.ToString() == KryptonManager.PaletteOffice2007Blue.ToString())
				this.color7Blue.Checked = true;
            else if (KryptonManager.CurrentGlobalPalette.ToString() == KryptonManager.PaletteOffice2007Silver.ToString())
				this.color7Silver.Checked = true;
		}
		
        #endregion

        /// <summary>
        /// Called when row is selected (or unselected)
        /// </summary>
        private void dataGridView1_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            // RowStateChanged also fires on deselection, so it only acts when a row is selected.
            // The Drive is found by comparing its stored DataRow with the row behind the grid row,
            // by reference.
            if (this.dataGridView1.SelectedRows.Count > 0)
            {
                foreach (Drive drv in this.drives)
                {
                    if (drv.DriveRow == ((System.Data.DataRowView)this.dataGridView1.SelectedRows[0].DataBoundItem).Row)
                    {
                        selectedDrive = drv;

                        // The large icon is requested here for the 32 by 32 picture box, while the
                        // grid uses the small one.
                        Win32.SHGetFileInfo(drv.DriveInfo.RootDirectory.ToString(), 0, ref shinfo, (uint)Marshal.SizeOf(shinfo),
                                                    Win32.SHGFI_ICON | Win32.SHGFI_LARGEICON);

                        // ToBitmap copies the pixels, so the handle can be destroyed on the next
                        // line without affecting the picture.
                        pictureBox1.Image = Icon.FromHandle(shinfo.hIcon).ToBitmap();
                        Win32.DestroyIcon(shinfo.hIcon);
                        
                        clusterMap1.Drive = selectedDrive;
                        // Builds the volume map off the UI thread. The delegate reads the
                        // selectedDrive field when it runs, not when it was queued.
                        ThreadPool.QueueUserWorkItem(delegate { selectedDrive.GetVolumeMap(); });
                        break;
                    }
                }
            }

            // Runs even with nothing selected; BindUI does nothing while selectedDrive is null.
            BindUI();
        }

        /// <summary>
        /// Binds the UI to the drive object.
        /// </summary>
        private void BindUI()
        {
            // Sets the buttons right away, without waiting up to 500 ms for the next timer tick.
            if (selectedDrive != null)
            {
                if (selectedDrive.WipeInfo.IsWiping == true)
                {
                    this.btnStart.Enabled = false;
                    this.btnStop.Enabled = true;
                }
                else
                {
                    this.btnStart.Enabled = true;
                    this.btnStop.Enabled = false;
                }
            }
        }

        #region Helper Methods

        /// <summary>
        /// The "n" format uses the current culture's grouping with two decimals, and removing the
        /// last three characters drops the separator and both decimals. Example: 1234567 becomes
        /// "1,234,567.00" and then "1,234,567".
        /// </summary>
        private string GetFormattedNumber(long number)
        {
            //place commas where needed
            string text = String.Format("{0:n}", number);
            text = text.Remove(text.Length - 3, 3);
            return text;
        }

        /// <summary>
        /// Divides by 1024 per step and reports the first unit whose next-larger unit is below 1.
        /// Example: 500,107,862,016 bytes gives 465.76 GB, since the TB value is 0.45. Zero bytes
        /// gives "0 KB".
        /// </summary>
        private string GetDriveSpace(long bytes)
        {
            uint divider = 1024;
            double kb = bytes / (double)divider;
            double mb = kb / divider;
            double gb = mb / divider;
            double tb = gb / divider;

            if (mb < 1)
                return Math.Round(kb, 2) + " KB";
            else if (gb < 1)
                return Math.Round(mb, 2) + " MB";
            else if (tb < 1)
                return Math.Round(gb, 2) + " GB";

            return Math.Round(tb, 2) + " TB";
        }

        /// <summary>
        /// Same unit choice as the single-argument overload, but always with two decimals and a
        /// share of the total. Example: 250,053,931,008 of 500,107,862,016 gives "232.88 GB (50%)".
        /// The percentage uses double division, so a total of 0 gives NaN or infinity text instead
        /// of an exception.
        /// </summary>
        private string GetDriveSpace(long bytes, long total)
        {
            uint divider = 1024;
            double kb = bytes / (double)divider;
            double mb = kb / divider;
            double gb = mb / divider;
            double tb = gb / divider;
            double percent = Math.Round(((double)bytes / total * 100), 2);

            if (mb < 1)
                return String.Format("{0:0.00}", Math.Round(kb, 2)) + " KB (" + percent + "%)";
            else if (gb < 1)
                return String.Format("{0:0.00}", Math.Round(mb, 2)) + " MB (" + percent + "%)";
            else if (tb < 1)
                return String.Format("{0:0.00}", Math.Round(gb, 2)) + " GB (" + percent + "%)";

            return String.Format("{0:0.00}", Math.Round(tb, 2)) + " TB (" + percent + "%)";
        }

        /// <summary>
        /// Fixed and Removable get friendly names; any other type falls back to its enum name.
        /// </summary>
        private string NiceDriveName(DriveType type)
        {
            switch(type)
            {
                case DriveType.Fixed:
                    return "Local Disk";
                case DriveType.Removable:
                    return "Removable Disk";
                default:
                    return type.ToString();
            }
        }

        /// <summary>
        /// Gives days as a prefix, then zero-padded hours, minutes and seconds. Examples: 1 day 2 h
        /// 3 m 4 s gives "1 day 02:03:04", 3 days gives "3 days 00:00:00", and zero gives
        /// "00:00:00".
        /// </summary>
        private string FormatTimeSpan(TimeSpan span)
        {
            StringBuilder time = new StringBuilder();

            if (span.Days > 1)
                time.Append(span.Days + " days ");
            else if (span.Days > 0)
                time.Append(span.Days + " day ");

            if (span.Hours < 10)
                time.Append("0" + span.Hours + ":");
            else
                time.Append(span.Hours + ":");

            if (span.Minutes < 10)
                time.Append("0" + span.Minutes + ":");
            else
                time.Append(span.Minutes + ":");

            if (span.Seconds < 10)
                time.Append("0" + span.Seconds);
            else
                time.Append(span.Seconds);

            return time.ToString();
        }
        #endregion


        #region Control Button Events

        /// <summary>
        /// Shared by the ribbon Start button, its three split-menu items and the grid's context
        /// Start item; only the menu items btnWipe1 and btnWipe2 lower the count, so every other
        /// sender runs three passes.
        /// </summary>
        private void BtnStartClick(object sender, EventArgs e)
        {
            int passes = 3; //triple

            if (sender == this.btnWipe1)
                passes = 1; //single
            else if (sender == this.btnWipe2)
                passes = 2; //double

            selectedDrive.StartWipe(passes);

            BindUI();
        }


        /// <summary>
        /// Shared by the ribbon Stop button and the grid's context Stop item; it acts on the
        /// currently selected drive.
        /// </summary>
        private void BtnStopClick(object sender, EventArgs e)
        {
            selectedDrive.StopWipe();

            BindUI();
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// The components container owns the timer, the Krypton manager and both binding sources,
        /// so they are disposed with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid has generated columns turned off and binds each column by DataPropertyName
        /// through drivesBindingSource1, whose DataMember is "Drives", on top of
        /// drives1BindingSource and the drives1 dataset. Rows added to that table therefore appear
        /// in the grid, and column names must match the table. The timer is set to 500 ms here and
        /// wired to Timer1Tick, together with the grid, menu, Load and FormClosing handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiskScrubber));
            this.kryptonManager1 = new ComponentFactory.Krypton.Toolkit.KryptonManager(this.components);
            this.redrawTimer = new System.Windows.Forms.Timer(this.components);
            this.drives1 = new Drives1();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblTotalSpace = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblComplete = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel7 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblOperation = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblWipeArea = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel10 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblFreeSpace = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel9 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblUsedSpace = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblWipeTime = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel8 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblWipeETA = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblWipeStart = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblWipeStatus = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonRibbon = new ComponentFactory.Krypton.Ribbon.KryptonRibbon();
            this.btnClose = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonRibbonTab1 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonTab();
            this.kryptonRibbonGroup2 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup();
            this.kryptonRibbonGroupTriple2 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple();
            this.btnStart = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.contextWipe = new ComponentFactory.Krypton.Toolkit.KryptonContextMenu();
            this.kryptonContextMenuItems5 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
            this.btnWipe1 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.btnWipe2 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.btnWipe3 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.btnStop = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.kryptonRibbonGroup3 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup();
            this.kryptonRibbonGroupTriple3 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple();
            this.kryptonRibbonGroupButton1 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.contextThemes = new ComponentFactory.Krypton.Toolkit.KryptonContextMenu();
            this.kryptonContextMenuItems1 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
            this.color10Blue = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.color10Silver = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.color10Black = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.color7Blue = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.color7Silver = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.color7Black = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonRibbonTab5 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonTab();
            this.kryptonRibbonGroup5 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup();
            this.kryptonRibbonGroupTriple5 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple();
            this.btnPurchase = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.btnLoadKey = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.btnHelp = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.kryptonRibbonGroupButton13 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.kryptonRibbonTab4 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonTab();
            this.kryptonGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonGroup();
            this.kryptonContextMenuItems2 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
            this.kryptonContextMenuItems3 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
            this.kryptonContextMenuItems4 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
            this.kryptonSplitContainer1 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.dataGridView1 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.imageDataGridViewImageColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.driveDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.typeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fileSystemDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.capacityDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.usedDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.freeSpaceDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.drivesBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.drives1BindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.contextGrid = new ComponentFactory.Krypton.Toolkit.KryptonContextMenu();
            this.kryptonContextMenuItems6 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
            this.btnContextStart = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.btnContextStop = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonSplitContainer2 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonSplitContainer3 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonHeaderDriveMap = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.clusterMap1 = new ClusterMap();
            this.kryptonHeaderGroup3 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.colorLegend3 = new ColorLegend();
            this.colorLegend2 = new ColorLegend();
            this.colorLegend1 = new ColorLegend();
            this.pieChart = new System.Drawing.PieChart.PieChartControl();
            ((System.ComponentModel.ISupportInitialize)(this.drives1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroup1)).BeginInit();
            this.kryptonGroup1.Panel.SuspendLayout();
            this.kryptonGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).BeginInit();
            this.kryptonSplitContainer1.Panel1.SuspendLayout();
            this.kryptonSplitContainer1.Panel2.SuspendLayout();
            this.kryptonSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.drivesBindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.drives1BindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2)).BeginInit();
            this.kryptonSplitContainer2.Panel1.SuspendLayout();
            this.kryptonSplitContainer2.Panel2.SuspendLayout();
            this.kryptonSplitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer3)).BeginInit();
            this.kryptonSplitContainer3.Panel1.SuspendLayout();
            this.kryptonSplitContainer3.Panel2.SuspendLayout();
            this.kryptonSplitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderDriveMap)).BeginInit();
            this.kryptonHeaderDriveMap.Panel.SuspendLayout();
            this.kryptonHeaderDriveMap.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).BeginInit();
            this.kryptonHeaderGroup3.Panel.SuspendLayout();
            this.kryptonHeaderGroup3.SuspendLayout();
            this.SuspendLayout();
            // 
            // redrawTimer
            // 
            this.redrawTimer.Interval = 500;
            this.redrawTimer.Tick += new System.EventHandler(this.Timer1Tick);
            // 
            // drives1
            // 
            this.drives1.DataSetName = "Drives1";
            this.drives1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(11, 18);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 20;
            this.pictureBox1.TabStop = false;
            // 
            // lblTotalSpace
            // 
            this.lblTotalSpace.Location = new System.Drawing.Point(349, 142);
            this.lblTotalSpace.Name = "lblTotalSpace";
            this.lblTotalSpace.Size = new System.Drawing.Size(16, 19);
            this.lblTotalSpace.TabIndex = 29;
            this.lblTotalSpace.Values.Text = "0";
            // 
            // lblComplete
            // 
            this.lblComplete.Location = new System.Drawing.Point(92, 105);
            this.lblComplete.Name = "lblComplete";
            this.lblComplete.Size = new System.Drawing.Size(36, 19);
            this.lblComplete.TabIndex = 32;
            this.lblComplete.Values.Text = "none";
            // 
            // kryptonLabel7
            // 
            this.kryptonLabel7.Location = new System.Drawing.Point(252, 142);
            this.kryptonLabel7.Name = "kryptonLabel7";
            this.kryptonLabel7.Size = new System.Drawing.Size(70, 19);
            this.kryptonLabel7.TabIndex = 28;
            this.kryptonLabel7.Values.Text = "Total Space:";
            // 
            // lblOperation
            // 
            this.lblOperation.Location = new System.Drawing.Point(92, 85);
            this.lblOperation.Name = "lblOperation";
            this.lblOperation.Size = new System.Drawing.Size(36, 19);
            this.lblOperation.TabIndex = 31;
            this.lblOperation.Values.Text = "none";
            // 
            // lblWipeArea
            // 
            this.lblWipeArea.Location = new System.Drawing.Point(349, 105);
            this.lblWipeArea.Name = "lblWipeArea";
            this.lblWipeArea.Size = new System.Drawing.Size(16, 19);
            this.lblWipeArea.TabIndex = 27;
            this.lblWipeArea.Values.Text = "0";
            // 
            // kryptonLabel10
            // 
            this.kryptonLabel10.Location = new System.Drawing.Point(9, 105);
            this.kryptonLabel10.Name = "kryptonLabel10";
            this.kryptonLabel10.Size = new System.Drawing.Size(74, 19);
            this.kryptonLabel10.TabIndex = 30;
            this.kryptonLabel10.Values.Text = "% Complete:";
            // 
            // lblFreeSpace
            // 
            this.lblFreeSpace.Location = new System.Drawing.Point(349, 85);
            this.lblFreeSpace.Name = "lblFreeSpace";
            this.lblFreeSpace.Size = new System.Drawing.Size(16, 19);
            this.lblFreeSpace.TabIndex = 26;
            this.lblFreeSpace.Values.Text = "0";
            // 
            // kryptonLabel9
            // 
            this.kryptonLabel9.Location = new System.Drawing.Point(9, 85);
            this.kryptonLabel9.Name = "kryptonLabel9";
            this.kryptonLabel9.Size = new System.Drawing.Size(63, 19);
            this.kryptonLabel9.TabIndex = 29;
            this.kryptonLabel9.Values.Text = "Operation:";
            // 
            // lblUsedSpace
            // 
            this.lblUsedSpace.Location = new System.Drawing.Point(349, 65);
            this.lblUsedSpace.Name = "lblUsedSpace";
            this.lblUsedSpace.Size = new System.Drawing.Size(16, 19);
            this.lblUsedSpace.TabIndex = 25;
            this.lblUsedSpace.Values.Text = "0";
            // 
            // lblWipeTime
            // 
            this.lblWipeTime.Location = new System.Drawing.Point(92, 162);
            this.lblWipeTime.Name = "lblWipeTime";
            this.lblWipeTime.Size = new System.Drawing.Size(36, 19);
            this.lblWipeTime.TabIndex = 28;
            this.lblWipeTime.Values.Text = "none";
            // 
            // kryptonLabel4
            // 
            this.kryptonLabel4.Location = new System.Drawing.Point(251, 105);
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Size = new System.Drawing.Size(71, 19);
            this.kryptonLabel4.TabIndex = 24;
            this.kryptonLabel4.Values.Text = "Wipe Space:";
            // 
            // kryptonLabel8
            // 
            this.kryptonLabel8.Location = new System.Drawing.Point(9, 162);
            this.kryptonLabel8.Name = "kryptonLabel8";
            this.kryptonLabel8.Size = new System.Drawing.Size(56, 19);
            this.kryptonLabel8.TabIndex = 27;
            this.kryptonLabel8.Values.Text = "Duration:";
            // 
            // kryptonLabel3
            // 
            this.kryptonLabel3.Location = new System.Drawing.Point(251, 85);
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Size = new System.Drawing.Size(67, 19);
            this.kryptonLabel3.TabIndex = 23;
            this.kryptonLabel3.Values.Text = "Free Space:";
            // 
            // lblWipeETA
            // 
            this.lblWipeETA.Location = new System.Drawing.Point(92, 184);
            this.lblWipeETA.Name = "lblWipeETA";
            this.lblWipeETA.Size = new System.Drawing.Size(36, 19);
            this.lblWipeETA.TabIndex = 26;
            this.lblWipeETA.Values.Text = "none";
            // 
            // kryptonLabel2
            // 
            this.kryptonLabel2.Location = new System.Drawing.Point(251, 65);
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Size = new System.Drawing.Size(71, 19);
            this.kryptonLabel2.TabIndex = 22;
            this.kryptonLabel2.Values.Text = "Used Space:";
            // 
            // lblWipeStart
            // 
            this.lblWipeStart.Location = new System.Drawing.Point(92, 142);
            this.lblWipeStart.Name = "lblWipeStart";
            this.lblWipeStart.Size = new System.Drawing.Size(36, 19);
            this.lblWipeStart.TabIndex = 25;
            this.lblWipeStart.Values.Text = "none";
            // 
            // lblWipeStatus
            // 
            this.lblWipeStatus.Location = new System.Drawing.Point(92, 65);
            this.lblWipeStatus.Name = "lblWipeStatus";
            this.lblWipeStatus.Size = new System.Drawing.Size(36, 19);
            this.lblWipeStatus.TabIndex = 24;
            this.lblWipeStatus.Values.Text = "none";
            // 
            // kryptonLabel6
            // 
            this.kryptonLabel6.Location = new System.Drawing.Point(9, 184);
            this.kryptonLabel6.Name = "kryptonLabel6";
            this.kryptonLabel6.Size = new System.Drawing.Size(58, 19);
            this.kryptonLabel6.TabIndex = 23;
            this.kryptonLabel6.Values.Text = "WipeETA:";
            // 
            // kryptonLabel5
            // 
            this.kryptonLabel5.Location = new System.Drawing.Point(9, 142);
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.Size = new System.Drawing.Size(63, 19);
            this.kryptonLabel5.TabIndex = 22;
            this.kryptonLabel5.Values.Text = "Start Time:";
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.Location = new System.Drawing.Point(9, 65);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size(72, 19);
            this.kryptonLabel1.TabIndex = 21;
            this.kryptonLabel1.Values.Text = "Wipe Status:";
            // 
            // kryptonRibbon
            // 
            this.kryptonRibbon.InDesignHelperMode = true;
            this.kryptonRibbon.Name = "kryptonRibbon";
            this.kryptonRibbon.RibbonAppButton.AppButtonMenuItems.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.btnClose});
            this.kryptonRibbon.RibbonAppButton.AppButtonShowRecentDocs = false;
            this.kryptonRibbon.RibbonTabs.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonTab[] {
            this.kryptonRibbonTab1,
            this.kryptonRibbonTab5});
            this.kryptonRibbon.SelectedContext = null;
            this.kryptonRibbon.SelectedTab = this.kryptonRibbonTab1;
            this.kryptonRibbon.Size = new System.Drawing.Size(667, 141);
            this.kryptonRibbon.TabIndex = 24;
            // 
            // btnClose
            // 
            this.btnClose.Image = Disk_Scrubber.Properties.Resources.Close_Small;
            this.btnClose.Text = "E&xit";
            this.btnClose.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // kryptonRibbonTab1
            // 
            this.kryptonRibbonTab1.Groups.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup[] {
            this.kryptonRibbonGroup2,
            this.kryptonRibbonGroup3});
            this.kryptonRibbonTab1.Text = "Disk Scrubber";
            // 
            // kryptonRibbonGroup2
            // 
            this.kryptonRibbonGroup2.DialogBoxLauncher = false;
            this.kryptonRibbonGroup2.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupContainer[] {
            this.kryptonRibbonGroupTriple2});
            this.kryptonRibbonGroup2.TextLine1 = "Disk Tools";
            // 
            // kryptonRibbonGroupTriple2
            // 
            this.kryptonRibbonGroupTriple2.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            this.btnStart,
            this.btnStop});
            // 
            // btnStart
            // 
            this.btnStart.ButtonType = ComponentFactory.Krypton.Ribbon.GroupButtonType.Split;
            this.btnStart.Enabled = false;
            this.btnStart.ImageLarge = Disk_Scrubber.Properties.Resources.Disk_Large;
            this.btnStart.ImageSmall = Disk_Scrubber.Properties.Resources.Disk_Small;
            this.btnStart.KryptonContextMenu = this.contextWipe;
            this.btnStart.TextLine1 = "Start";
            this.btnStart.TextLine2 = "Scrub";
            this.btnStart.ToolTipBody = "Starts disk scrubbing.";
            this.btnStart.ToolTipImage = Disk_Scrubber.Properties.Resources.Disk_Large;
            this.btnStart.ToolTipTitle = "Start Disk Scrub";
            this.btnStart.Click += new System.EventHandler(this.BtnStartClick);
            // 
            // contextWipe
            // 
            this.contextWipe.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItems5});
            // 
            // kryptonContextMenuItems5
            // 
            this.kryptonContextMenuItems5.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.btnWipe1,
            this.btnWipe2,
            this.btnWipe3});
            // 
            // btnWipe1
            // 
            this.btnWipe1.Text = "Single Pass (Quickest)";
            this.btnWipe1.Click += new System.EventHandler(this.BtnStartClick);
            // 
            // btnWipe2
            // 
            this.btnWipe2.Text = "Double Pass";
            this.btnWipe2.Click += new System.EventHandler(this.BtnStartClick);
            // 
            // btnWipe3
            // 
            this.btnWipe3.Text = "Triple Pass (Comprehensive)";
            this.btnWipe3.Click += new System.EventHandler(this.BtnStartClick);
            // 
            // btnStop
            // 
            this.btnStop.Enabled = false;
            this.btnStop.ImageLarge = Disk_Scrubber.Properties.Resources.Stop_Large;
            this.btnStop.ImageSmall = Disk_Scrubber.Properties.Resources.Stop_Small;
            this.btnStop.TextLine1 = "Stop";
            this.btnStop.ToolTipBody = "Stop disk scrubbing.";
            this.btnStop.ToolTipImage = Disk_Scrubber.Properties.Resources.Stop_Large;
            this.btnStop.ToolTipTitle = "Stop";
            this.btnStop.Click += new System.EventHandler(this.BtnStopClick);
            // 
            // kryptonRibbonGroup3
            // 
            this.kryptonRibbonGroup3.DialogBoxLauncher = false;
            this.kryptonRibbonGroup3.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupContainer[] {
            this.kryptonRibbonGroupTriple3});
            this.kryptonRibbonGroup3.TextLine1 = "View";
            // 
            // kryptonRibbonGroupTriple3
            // 
            this.kryptonRibbonGroupTriple3.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            this.kryptonRibbonGroupButton1});
            // 
            // kryptonRibbonGroupButton1
            // 
            this.kryptonRibbonGroupButton1.ButtonType = ComponentFactory.Krypton.Ribbon.GroupButtonType.DropDown;
            this.kryptonRibbonGroupButton1.ImageLarge = Disk_Scrubber.Properties.Resources.Theme_Large;
            this.kryptonRibbonGroupButton1.ImageSmall = Disk_Scrubber.Properties.Resources.Theme_Small;
            this.kryptonRibbonGroupButton1.KryptonContextMenu = this.contextThemes;
            this.kryptonRibbonGroupButton1.TextLine1 = "Themes";
            this.kryptonRibbonGroupButton1.ToolTipBody = "Choose theme.";
            this.kryptonRibbonGroupButton1.ToolTipImage = Disk_Scrubber.Properties.Resources.Theme_Large;
            this.kryptonRibbonGroupButton1.ToolTipTitle = "Themes";
            // 
            // contextThemes
            // 
            this.contextThemes.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItems1});
            // 
            // kryptonContextMenuItems1
            // 
            this.kryptonContextMenuItems1.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.color10Blue,
            this.color10Silver,
            this.color10Black,
            this.color7Blue,
            this.color7Silver,
            this.color7Black});
            // 
            // color10Blue
            // 
            this.color10Blue.Text = "Office 2010 Blue";
            this.color10Blue.Click += new System.EventHandler(this.colorSelected);
            // 
            // color10Silver
            // 
            this.color10Silver.Text = "Office 2010 Silver";
            this.color10Silver.Click += new System.EventHandler(this.colorSelected);
            // 
            // color10Black
            // 
            this.color10Black.Text = "Office 2010 Black";
            this.color10Black.Click += new System.EventHandler(this.colorSelected);
            // 
            // color7Blue
            // 
            this.color7Blue.Text = "Office 2007 Blue";
            this.color7Blue.Click += new System.EventHandler(this.colorSelected);
            // 
            // color7Silver
            // 
            this.color7Silver.Text = "Office 2007 Silver";
            this.color7Silver.Click += new System.EventHandler(this.colorSelected);
            // 
            // color7Black
            // 
            this.color7Black.Text = "Office 2007 Black";
            this.color7Black.Click += new System.EventHandler(this.colorSelected);
            // 
            // kryptonRibbonTab5
            // 
            this.kryptonRibbonTab5.Groups.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup[] {
            this.kryptonRibbonGroup5});
            this.kryptonRibbonTab5.Text = "Help";
            // 
            // kryptonRibbonGroup5
            // 
            this.kryptonRibbonGroup5.DialogBoxLauncher = false;
            this.kryptonRibbonGroup5.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupContainer[] {
            this.kryptonRibbonGroupTriple5});
            this.kryptonRibbonGroup5.TextLine1 = "Help";
            // 
            // kryptonRibbonGroupTriple5
            // 
            this.kryptonRibbonGroupTriple5.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            this.btnPurchase,
            this.btnLoadKey,
            this.btnHelp});
            // 
            // btnPurchase
            // 
            this.btnPurchase.ImageLarge = Disk_Scrubber.Properties.Resources.Cart_Large;
            this.btnPurchase.ImageSmall = Disk_Scrubber.Properties.Resources.Cart_Small;
            this.btnPurchase.TextLine1 = "Purchase";
            this.btnPurchase.ToolTipBody = "Purchase a license key.";
            this.btnPurchase.ToolTipImage = Disk_Scrubber.Properties.Resources.Cart_Large;
            this.btnPurchase.ToolTipTitle = "Purchase";
            this.btnPurchase.Click += new System.EventHandler(this.toolStrip_Purchase);
            // 
            // btnLoadKey
            // 
            this.btnLoadKey.ImageLarge = Disk_Scrubber.Properties.Resources.Keys_Large;
            this.btnLoadKey.ImageSmall = Disk_Scrubber.Properties.Resources.Keys_Small;
            this.btnLoadKey.TextLine1 = "Load License";
            this.btnLoadKey.TextLine2 = "Key";
            this.btnLoadKey.ToolTipBody = "Load license key.";
            this.btnLoadKey.ToolTipImage = Disk_Scrubber.Properties.Resources.Keys_Large;
            this.btnLoadKey.ToolTipTitle = "Load License";
            this.btnLoadKey.Click += new System.EventHandler(this.toolStrip_LoadKey);
            // 
            // btnHelp
            // 
            this.btnHelp.ImageLarge = ((System.Drawing.Image)(resources.GetObject("btnHelp.ImageLarge")));
            this.btnHelp.ImageSmall = ((System.Drawing.Image)(resources.GetObject("btnHelp.ImageSmall")));
            this.btnHelp.TextLine1 = "About";
            this.btnHelp.TextLine2 = "Disk Scrubber";
            this.btnHelp.ToolTipBody = "Read about Disk Scrubber";
            this.btnHelp.ToolTipImage = ((System.Drawing.Image)(resources.GetObject("btnHelp.ToolTipImage")));
            this.btnHelp.ToolTipTitle = "About";
            this.btnHelp.Click += new System.EventHandler(this.toolStrip_About);
            // 
            // kryptonRibbonGroupButton13
            // 
            this.kryptonRibbonGroupButton13.TextLine1 = "Search for";
            this.kryptonRibbonGroupButton13.TextLine2 = "updates";
            // 
            // kryptonRibbonTab4
            // 
            this.kryptonRibbonTab4.Text = "Jobs and reports";
            // 
            // kryptonGroup1
            // 
            this.kryptonGroup1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonGroup1.Location = new System.Drawing.Point(0, 0);
            this.kryptonGroup1.Name = "kryptonGroup1";
            this.kryptonGroup1.Panel.Controls.Add(this.lblTotalSpace);
            this.kryptonGroup1.Panel.Controls.Add(this.lblComplete);
            this.kryptonGroup1.Panel.Controls.Add(this.pictureBox1);
            this.kryptonGroup1.Panel.Controls.Add(this.kryptonLabel7);
            this.kryptonGroup1.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonGroup1.Panel.Controls.Add(this.lblOperation);
            this.kryptonGroup1.Panel.Controls.Add(this.kryptonLabel5);
            this.kryptonGroup1.Panel.Controls.Add(this.lblWipeArea);
            this.kryptonGroup1.Panel.Controls.Add(this.kryptonLabel6);
            this.kryptonGroup1.Panel.Controls.Add(this.kryptonLabel10);
            this.kryptonGroup1.Panel.Controls.Add(this.lblWipeStatus);
            this.kryptonGroup1.Panel.Controls.Add(this.lblFreeSpace);
            this.kryptonGroup1.Panel.Controls.Add(this.lblWipeStart);
            this.kryptonGroup1.Panel.Controls.Add(this.kryptonLabel9);
            this.kryptonGroup1.Panel.Controls.Add(this.kryptonLabel2);
            this.kryptonGroup1.Panel.Controls.Add(this.lblUsedSpace);
            this.kryptonGroup1.Panel.Controls.Add(this.lblWipeETA);
            this.kryptonGroup1.Panel.Controls.Add(this.lblWipeTime);
            this.kryptonGroup1.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonGroup1.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonGroup1.Panel.Controls.Add(this.kryptonLabel8);
            this.kryptonGroup1.Size = new System.Drawing.Size(667, 201);
            this.kryptonGroup1.TabIndex = 25;
            // 
            // kryptonSplitContainer1
            // 
            this.kryptonSplitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
            this.kryptonSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonSplitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.kryptonSplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.kryptonSplitContainer1.Name = "kryptonSplitContainer1";
            this.kryptonSplitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.kryptonSplitContainer1.Panel1.Controls.Add(this.dataGridView1);
            this.kryptonSplitContainer1.Panel1MinSize = 111;
            this.kryptonSplitContainer1.Panel2.Controls.Add(this.kryptonGroup1);
            this.kryptonSplitContainer1.Size = new System.Drawing.Size(667, 317);
            this.kryptonSplitContainer1.SplitterDistance = 111;
            this.kryptonSplitContainer1.TabIndex = 26;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.imageDataGridViewImageColumn,
            this.driveDataGridViewTextBoxColumn,
            this.typeDataGridViewTextBoxColumn,
            this.fileSystemDataGridViewTextBoxColumn,
            this.capacityDataGridViewTextBoxColumn,
            this.usedDataGridViewTextBoxColumn,
            this.freeSpaceDataGridViewTextBoxColumn,
            this.statusDataGridViewTextBoxColumn});
            this.dataGridView1.DataSource = this.drivesBindingSource1;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(667, 111);
            this.dataGridView1.StateCommon.Background.Color1 = System.Drawing.Color.White;
            this.dataGridView1.StateCommon.BackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.GridBackgroundList;
            this.dataGridView1.StateCommon.DataCell.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.None;
            this.dataGridView1.TabIndex = 23;
            this.dataGridView1.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseUp);
            this.dataGridView1.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dataGridView1_RowStateChanged);
            // 
            // imageDataGridViewImageColumn
            // 
            this.imageDataGridViewImageColumn.DataPropertyName = "Image";
            this.imageDataGridViewImageColumn.HeaderText = "";
            this.imageDataGridViewImageColumn.Name = "imageDataGridViewImageColumn";
            this.imageDataGridViewImageColumn.ReadOnly = true;
            this.imageDataGridViewImageColumn.Width = 22;
            // 
            // driveDataGridViewTextBoxColumn
            // 
            this.driveDataGridViewTextBoxColumn.DataPropertyName = "Drive";
            this.driveDataGridViewTextBoxColumn.HeaderText = "";
            this.driveDataGridViewTextBoxColumn.Name = "driveDataGridViewTextBoxColumn";
            this.driveDataGridViewTextBoxColumn.ReadOnly = true;
            this.driveDataGridViewTextBoxColumn.Width = 30;
            // 
            // typeDataGridViewTextBoxColumn
            // 
            this.typeDataGridViewTextBoxColumn.DataPropertyName = "Type";
            this.typeDataGridViewTextBoxColumn.HeaderText = "Type";
            this.typeDataGridViewTextBoxColumn.Name = "typeDataGridViewTextBoxColumn";
            this.typeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // fileSystemDataGridViewTextBoxColumn
            // 
            this.fileSystemDataGridViewTextBoxColumn.DataPropertyName = "File System";
            this.fileSystemDataGridViewTextBoxColumn.HeaderText = "File System";
            this.fileSystemDataGridViewTextBoxColumn.Name = "fileSystemDataGridViewTextBoxColumn";
            this.fileSystemDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // capacityDataGridViewTextBoxColumn
            // 
            this.capacityDataGridViewTextBoxColumn.DataPropertyName = "Capacity";
            this.capacityDataGridViewTextBoxColumn.HeaderText = "Capacity";
            this.capacityDataGridViewTextBoxColumn.Name = "capacityDataGridViewTextBoxColumn";
            this.capacityDataGridViewTextBoxColumn.ReadOnly = true;
            this.capacityDataGridViewTextBoxColumn.Width = 80;
            // 
            // usedDataGridViewTextBoxColumn
            // 
            this.usedDataGridViewTextBoxColumn.DataPropertyName = "Used";
            this.usedDataGridViewTextBoxColumn.HeaderText = "Used";
            this.usedDataGridViewTextBoxColumn.Name = "usedDataGridViewTextBoxColumn";
            this.usedDataGridViewTextBoxColumn.ReadOnly = true;
            this.usedDataGridViewTextBoxColumn.Width = 120;
            // 
            // freeSpaceDataGridViewTextBoxColumn
            // 
            this.freeSpaceDataGridViewTextBoxColumn.DataPropertyName = "Free Space";
            this.freeSpaceDataGridViewTextBoxColumn.HeaderText = "Free Space";
            this.freeSpaceDataGridViewTextBoxColumn.Name = "freeSpaceDataGridViewTextBoxColumn";
            this.freeSpaceDataGridViewTextBoxColumn.ReadOnly = true;
            this.freeSpaceDataGridViewTextBoxColumn.Width = 120;
            // 
            // statusDataGridViewTextBoxColumn
            // 
            this.statusDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.statusDataGridViewTextBoxColumn.DataPropertyName = "Status";
            this.statusDataGridViewTextBoxColumn.HeaderText = "Status";
            this.statusDataGridViewTextBoxColumn.Name = "statusDataGridViewTextBoxColumn";
            this.statusDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // drivesBindingSource1
            // 
            this.drivesBindingSource1.DataSource = this.drives1BindingSource;
            this.drivesBindingSource1.DataMember = "Drives";
            // 
            // drives1BindingSource
            // 
            this.drives1BindingSource.DataSource = this.drives1;
            this.drives1BindingSource.Position = 0;
            // 
            // contextGrid
            // 
            this.contextGrid.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItems6});
            this.contextGrid.Opened += new System.EventHandler(this.contextGrid_Opened);
            // 
            // kryptonContextMenuItems6
            // 
            this.kryptonContextMenuItems6.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.btnContextStart,
            this.btnContextStop});
            // 
            // btnContextStart
            // 
            this.btnContextStart.Image = Disk_Scrubber.Properties.Resources.Disk_Small;
            this.btnContextStart.Text = "Start";
            this.btnContextStart.Click += new System.EventHandler(this.BtnStartClick);
            // 
            // btnContextStop
            // 
            this.btnContextStop.Image = Disk_Scrubber.Properties.Resources.Stop_Small;
            this.btnContextStop.Text = "Stop";
            this.btnContextStop.Click += new System.EventHandler(this.BtnStopClick);
            // 
            // kryptonSplitContainer2
            // 
            this.kryptonSplitContainer2.Cursor = System.Windows.Forms.Cursors.Default;
            this.kryptonSplitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonSplitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.kryptonSplitContainer2.Location = new System.Drawing.Point(0, 141);
            this.kryptonSplitContainer2.Name = "kryptonSplitContainer2";
            this.kryptonSplitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.kryptonSplitContainer2.Panel1.Controls.Add(this.kryptonSplitContainer1);
            this.kryptonSplitContainer2.Panel2.Controls.Add(this.kryptonSplitContainer3);
            this.kryptonSplitContainer2.Panel2MinSize = 180;
            this.kryptonSplitContainer2.Size = new System.Drawing.Size(667, 502);
            this.kryptonSplitContainer2.SplitterDistance = 317;
            this.kryptonSplitContainer2.TabIndex = 28;
            // 
            // kryptonSplitContainer3
            // 
            this.kryptonSplitContainer3.Cursor = System.Windows.Forms.Cursors.Default;
            this.kryptonSplitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonSplitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.kryptonSplitContainer3.Location = new System.Drawing.Point(0, 0);
            this.kryptonSplitContainer3.Name = "kryptonSplitContainer3";
            this.kryptonSplitContainer3.Panel1.Controls.Add(this.kryptonHeaderDriveMap);
            this.kryptonSplitContainer3.Panel2.Controls.Add(this.kryptonHeaderGroup3);
            this.kryptonSplitContainer3.Panel2MinSize = 300;
            this.kryptonSplitContainer3.SeparatorStyle = ComponentFactory.Krypton.Toolkit.SeparatorStyle.HighProfile;
            this.kryptonSplitContainer3.Size = new System.Drawing.Size(667, 180);
            this.kryptonSplitContainer3.SplitterDistance = 362;
            this.kryptonSplitContainer3.TabIndex = 1;
            // 
            // kryptonHeaderDriveMap
            // 
            this.kryptonHeaderDriveMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonHeaderDriveMap.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderDriveMap.HeaderVisibleSecondary = false;
            this.kryptonHeaderDriveMap.Location = new System.Drawing.Point(0, 0);
            this.kryptonHeaderDriveMap.Name = "kryptonHeaderDriveMap";
            this.kryptonHeaderDriveMap.Panel.Controls.Add(this.clusterMap1);
            this.kryptonHeaderDriveMap.Size = new System.Drawing.Size(362, 180);
            this.kryptonHeaderDriveMap.TabIndex = 2;
            this.kryptonHeaderDriveMap.ValuesPrimary.Heading = "Drive Cluster Map";
            this.kryptonHeaderDriveMap.ValuesPrimary.Image = null;
            // 
            // clusterMap1
            // 
            this.clusterMap1.BackColor = System.Drawing.Color.Transparent;
            this.clusterMap1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clusterMap1.Drive = null;
            this.clusterMap1.Location = new System.Drawing.Point(0, 0);
            this.clusterMap1.MapSize = 0;
            this.clusterMap1.Name = "clusterMap1";
            this.clusterMap1.Size = new System.Drawing.Size(360, 158);
            this.clusterMap1.TabIndex = 0;
            // 
            // kryptonHeaderGroup3
            // 
            this.kryptonHeaderGroup3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonHeaderGroup3.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeaderGroup3.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup3.Location = new System.Drawing.Point(0, 0);
            this.kryptonHeaderGroup3.Name = "kryptonHeaderGroup3";
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.colorLegend3);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.colorLegend2);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.colorLegend1);
            this.kryptonHeaderGroup3.Panel.Controls.Add(this.pieChart);
            this.kryptonHeaderGroup3.Size = new System.Drawing.Size(300, 180);
            this.kryptonHeaderGroup3.TabIndex = 2;
            this.kryptonHeaderGroup3.ValuesPrimary.Heading = "Drive Space Allocation";
            this.kryptonHeaderGroup3.ValuesPrimary.Image = null;
            // 
            // colorLegend3
            // 
            this.colorLegend3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.colorLegend3.BackColor = System.Drawing.Color.Transparent;
            this.colorLegend3.Location = new System.Drawing.Point(171, 115);
            this.colorLegend3.Name = "colorLegend3";
            this.colorLegend3.Size = new System.Drawing.Size(113, 17);
            this.colorLegend3.TabIndex = 23;
            // 
            // colorLegend2
            // 
            this.colorLegend2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.colorLegend2.BackColor = System.Drawing.Color.Transparent;
            this.colorLegend2.Location = new System.Drawing.Point(6, 133);
            this.colorLegend2.Name = "colorLegend2";
            this.colorLegend2.Size = new System.Drawing.Size(113, 17);
            this.colorLegend2.TabIndex = 22;
            // 
            // colorLegend1
            // 
            this.colorLegend1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.colorLegend1.BackColor = System.Drawing.Color.Transparent;
            this.colorLegend1.Location = new System.Drawing.Point(6, 115);
            this.colorLegend1.Name = "colorLegend1";
            this.colorLegend1.Size = new System.Drawing.Size(113, 17);
            this.colorLegend1.TabIndex = 21;
            // 
            // pieChart
            // 
            this.pieChart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pieChart.BackColor = System.Drawing.Color.White;
            this.pieChart.Location = new System.Drawing.Point(6, 5);
            this.pieChart.Name = "pieChart";
            this.pieChart.Size = new System.Drawing.Size(285, 104);
            this.pieChart.TabIndex = 20;
            this.pieChart.ToolTips = null;
            // 
            // DiskScrubber
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(667, 643);
            this.Controls.Add(this.kryptonSplitContainer2);
            this.Controls.Add(this.kryptonRibbon);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(675, 670);
            this.Name = "DiskScrubber";
            this.Text = "BrabeDor Disk Scrubber";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DiscScrubber_FormClosing);
            this.Load += new System.EventHandler(this.DiscScrubber_Load);
            ((System.ComponentModel.ISupportInitialize)(this.drives1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonRibbon)).EndInit();
            this.kryptonGroup1.Panel.ResumeLayout(false);
            this.kryptonGroup1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroup1)).EndInit();
            this.kryptonGroup1.ResumeLayout(false);
            this.kryptonSplitContainer1.Panel1.ResumeLayout(false);
            this.kryptonSplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).EndInit();
            this.kryptonSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.drivesBindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.drives1BindingSource)).EndInit();
            this.kryptonSplitContainer2.Panel1.ResumeLayout(false);
            this.kryptonSplitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2)).EndInit();
            this.kryptonSplitContainer2.ResumeLayout(false);
            this.kryptonSplitContainer3.Panel1.ResumeLayout(false);
            this.kryptonSplitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer3)).EndInit();
            this.kryptonSplitContainer3.ResumeLayout(false);
            this.kryptonHeaderDriveMap.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderDriveMap)).EndInit();
            this.kryptonHeaderDriveMap.ResumeLayout(false);
            this.kryptonHeaderGroup3.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup3)).EndInit();
            this.kryptonHeaderGroup3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

	}
}
