namespace Disk_Scrubber
{
    partial class LoadLicense
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox txtFileLocation;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnLoad;
        private System.DirectoryServices.DirectorySearcher directorySearcher1;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnBuy;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnLoadFile;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnBrowse;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox txtLocation;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.btnBuy = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnLoad = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.txtFileLocation = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.directorySearcher1 = new System.DirectoryServices.DirectorySearcher();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.txtLocation = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.btnBrowse = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnLoadFile = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.kryptonLabel4);
            this.kryptonPanel1.Controls.Add(this.kryptonLabel3);
            this.kryptonPanel1.Controls.Add(this.btnLoadFile);
            this.kryptonPanel1.Controls.Add(this.btnBrowse);
            this.kryptonPanel1.Controls.Add(this.txtLocation);
            this.kryptonPanel1.Controls.Add(this.kryptonLabel2);
            this.kryptonPanel1.Controls.Add(this.btnBuy);
            this.kryptonPanel1.Controls.Add(this.btnLoad);
            this.kryptonPanel1.Controls.Add(this.txtFileLocation);
            this.kryptonPanel1.Controls.Add(this.kryptonLabel1);
            this.kryptonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel1.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.kryptonPanel1.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelClient;
            this.kryptonPanel1.Size = new System.Drawing.Size(311, 290);
            this.kryptonPanel1.TabIndex = 0;
            // 
            // btnBuy
            // 
            this.btnBuy.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.Standalone;
            this.btnBuy.Location = new System.Drawing.Point(14, 252);
            this.btnBuy.Name = "btnBuy";
            this.btnBuy.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.btnBuy.Size = new System.Drawing.Size(288, 25);
            this.btnBuy.TabIndex = 5;
            this.btnBuy.Text = "Purchase License";
            this.btnBuy.Values.ExtraText = "";
            this.btnBuy.Values.Image = null;
            this.btnBuy.Values.ImageStates.ImageCheckedNormal = null;
            this.btnBuy.Values.ImageStates.ImageCheckedPressed = null;
            this.btnBuy.Values.ImageStates.ImageCheckedTracking = null;
            this.btnBuy.Values.Text = "Purchase License";
            this.btnBuy.Click += new System.EventHandler(this.btnBuy_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.Standalone;
            this.btnLoad.Location = new System.Drawing.Point(203, 98);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.btnLoad.Size = new System.Drawing.Size(98, 25);
            this.btnLoad.TabIndex = 3;
            this.btnLoad.Text = "Activate Online";
            this.btnLoad.Values.ExtraText = "";
            this.btnLoad.Values.Image = null;
            this.btnLoad.Values.ImageStates.ImageCheckedNormal = null;
            this.btnLoad.Values.ImageStates.ImageCheckedPressed = null;
            this.btnLoad.Values.ImageStates.ImageCheckedTracking = null;
            this.btnLoad.Values.Text = "Activate Online";
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // txtFileLocation
            // 
            this.txtFileLocation.InputControlStyle = ComponentFactory.Krypton.Toolkit.InputControlStyle.Standalone;
            this.txtFileLocation.Location = new System.Drawing.Point(14, 70);
            this.txtFileLocation.MaxLength = 39;
            this.txtFileLocation.Name = "txtFileLocation";
            this.txtFileLocation.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.txtFileLocation.Size = new System.Drawing.Size(287, 22);
            this.txtFileLocation.TabIndex = 1;
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.kryptonLabel1.Location = new System.Drawing.Point(13, 45);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.kryptonLabel1.Size = new System.Drawing.Size(69, 19);
            this.kryptonLabel1.TabIndex = 0;
            this.kryptonLabel1.Text = "License key:";
            this.kryptonLabel1.Values.ExtraText = "";
            this.kryptonLabel1.Values.Image = null;
            this.kryptonLabel1.Values.Text = "License key:";
            // 
            // directorySearcher1
            // 
            this.directorySearcher1.ClientTimeout = System.TimeSpan.Parse("-00:00:01");
            this.directorySearcher1.ServerPageTimeLimit = System.TimeSpan.Parse("-00:00:01");
            this.directorySearcher1.ServerTimeLimit = System.TimeSpan.Parse("-00:00:01");
            // 
            // kryptonLabel2
            // 
            this.kryptonLabel2.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.kryptonLabel2.Location = new System.Drawing.Point(13, 165);
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.kryptonLabel2.Size = new System.Drawing.Size(130, 19);
            this.kryptonLabel2.TabIndex = 6;
            this.kryptonLabel2.Text = "License key file location:";
            this.kryptonLabel2.Values.ExtraText = "";
            this.kryptonLabel2.Values.Image = null;
            this.kryptonLabel2.Values.Text = "License key file location:";
            // 
            // txtLocation
            // 
            this.txtLocation.InputControlStyle = ComponentFactory.Krypton.Toolkit.InputControlStyle.Standalone;
            this.txtLocation.Location = new System.Drawing.Point(14, 190);
            this.txtLocation.MaxLength = 39;
            this.txtLocation.Name = "txtLocation";
            this.txtLocation.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.txtLocation.Size = new System.Drawing.Size(212, 22);
            this.txtLocation.TabIndex = 7;
            // 
            // btnBrowse
            // 
            this.btnBrowse.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.Standalone;
            this.btnBrowse.Location = new System.Drawing.Point(232, 187);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.btnBrowse.Size = new System.Drawing.Size(70, 25);
            this.btnBrowse.TabIndex = 8;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.Values.ExtraText = "";
            this.btnBrowse.Values.Image = null;
            this.btnBrowse.Values.ImageStates.ImageCheckedNormal = null;
            this.btnBrowse.Values.ImageStates.ImageCheckedPressed = null;
            this.btnBrowse.Values.ImageStates.ImageCheckedTracking = null;
            this.btnBrowse.Values.Text = "Browse";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnLoadFile
            // 
            this.btnLoadFile.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.Standalone;
            this.btnLoadFile.Location = new System.Drawing.Point(203, 218);
            this.btnLoadFile.Name = "btnLoadFile";
            this.btnLoadFile.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.btnLoadFile.Size = new System.Drawing.Size(99, 25);
            this.btnLoadFile.TabIndex = 9;
            this.btnLoadFile.Text = "Load Key File";
            this.btnLoadFile.Values.ExtraText = "";
            this.btnLoadFile.Values.Image = null;
            this.btnLoadFile.Values.ImageStates.ImageCheckedNormal = null;
            this.btnLoadFile.Values.ImageStates.ImageCheckedPressed = null;
            this.btnLoadFile.Values.ImageStates.ImageCheckedTracking = null;
            this.btnLoadFile.Values.Text = "Load Key File";
            this.btnLoadFile.Click += new System.EventHandler(this.btnLoadFile_Click);
            // 
            // kryptonLabel3
            // 
            this.kryptonLabel3.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.TitleControl;
            this.kryptonLabel3.Location = new System.Drawing.Point(13, 12);
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.kryptonLabel3.Size = new System.Drawing.Size(155, 27);
            this.kryptonLabel3.TabIndex = 10;
            this.kryptonLabel3.Text = "Online Activation";
            this.kryptonLabel3.Values.ExtraText = "";
            this.kryptonLabel3.Values.Image = null;
            this.kryptonLabel3.Values.Text = "Online Activation";
            // 
            // kryptonLabel4
            // 
            this.kryptonLabel4.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.TitleControl;
            this.kryptonLabel4.Location = new System.Drawing.Point(13, 132);
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.kryptonLabel4.Size = new System.Drawing.Size(158, 27);
            this.kryptonLabel4.TabIndex = 11;
            this.kryptonLabel4.Text = "Offline Activation";
            this.kryptonLabel4.Values.ExtraText = "";
            this.kryptonLabel4.Values.Image = null;
            this.kryptonLabel4.Values.Text = "Offline Activation";
            // 
            // LoadLicense
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(311, 290);
            this.Controls.Add(this.kryptonPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "LoadLicense";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "License";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
