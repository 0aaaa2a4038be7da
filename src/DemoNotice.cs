/*
 * Shows a fixed, always-on-top dialog telling the user they run a trial build. It offers three
 * buttons: one opens the purchase page in the default browser, one opens a LoadLicense dialog
 * modally and then closes this notice, and one simply closes it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Timer = System.Windows.Forms.Timer;

namespace Disk_Scrubber
{
    // the demo notice dialog
    class DemoNotice : KryptonForm
    {
        private IContainer components;
        private KryptonPanel kryptonPanel1;
        private KryptonButton kryptonButton3;
        private KryptonButton kryptonButton2;
        private KryptonButton kryptonButton1;
        private KryptonWrapLabel kryptonWrapLabel1;
        private KryptonLabel kryptonLabel1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(DemoNotice));
            kryptonPanel1 = new KryptonPanel();
            kryptonWrapLabel1 = new KryptonWrapLabel();
            kryptonLabel1 = new KryptonLabel();
            kryptonButton3 = new KryptonButton();
            kryptonButton2 = new KryptonButton();
            kryptonButton1 = new KryptonButton();
            ((ISupportInitialize)(kryptonPanel1)).BeginInit();
            kryptonPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // kryptonPanel1
            // 
            kryptonPanel1.Controls.Add(kryptonWrapLabel1);
            kryptonPanel1.Controls.Add(kryptonLabel1);
            kryptonPanel1.Controls.Add(kryptonButton3);
            kryptonPanel1.Controls.Add(kryptonButton2);
            kryptonPanel1.Controls.Add(kryptonButton1);
            kryptonPanel1.Dock = DockStyle.Fill;
            kryptonPanel1.Location = new Point(0, 0);
            kryptonPanel1.Name = "kryptonPanel1";
            kryptonPanel1.PanelBackStyle = PaletteBackStyle.FormMain;
            kryptonPanel1.Size = new Size(535, 246);
            kryptonPanel1.TabIndex = 0;
            // 
            // kryptonWrapLabel1
            // 
            kryptonWrapLabel1.Font = new Font("Segoe UI", 9F);
            kryptonWrapLabel1.ForeColor = Color.FromArgb(30, 57, 91);
            kryptonWrapLabel1.Location = new Point(12, 42);
            kryptonWrapLabel1.MaximumSize = new Size(500, 150);
            kryptonWrapLabel1.Name = "kryptonWrapLabel1";
            kryptonWrapLabel1.Size = new Size(500, 150);
            kryptonWrapLabel1.Text = resources.GetString("kryptonWrapLabel1.Text");
            // 
            // kryptonLabel1
            // 
            kryptonLabel1.LabelStyle = LabelStyle.TitleControl;
            kryptonLabel1.Location = new Point(7, 10);
            kryptonLabel1.Name = "kryptonLabel1";
            kryptonLabel1.Size = new Size(464, 29);
            kryptonLabel1.TabIndex = 3;
            kryptonLabel1.Values.Text = "You are using a DEMO version of the Disk Scrubber!";
            // 
            // kryptonButton3
            // 
            kryptonButton3.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            kryptonButton3.Location = new Point(433, 209);
            kryptonButton3.Name = "kryptonButton3";
            kryptonButton3.Size = new Size(90, 25);
            kryptonButton3.TabIndex = 2;
            kryptonButton3.Values.Text = "Continue Trial";
            kryptonButton3.Click += new EventHandler(kryptonButton3_Click);
            // 
            // kryptonButton2
            // 
            kryptonButton2.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            kryptonButton2.Location = new Point(337, 209);
            kryptonButton2.Name = "kryptonButton2";
            kryptonButton2.Size = new Size(90, 25);
            kryptonButton2.TabIndex = 1;
            kryptonButton2.Values.Text = "Activate";
            kryptonButton2.Click += new EventHandler(kryptonButton2_Click);
            // 
            // kryptonButton1
            // 
            kryptonButton1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            kryptonButton1.Location = new Point(220, 209);
            kryptonButton1.Name = "kryptonButton1";
            kryptonButton1.Size = new Size(111, 25);
            kryptonButton1.TabIndex = 0;
            kryptonButton1.Values.Text = "Purchase License";
            kryptonButton1.Click += new EventHandler(kryptonButton1_Click);
            // 
            // DemoNotice
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(535, 246);
            Controls.Add(kryptonPanel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DemoNotice";
            ShowInTaskbar = false;
            Text = "Activation Information";
            TopMost = true;
            ((ISupportInitialize)(kryptonPanel1)).EndInit();
            kryptonPanel1.ResumeLayout(false);
            kryptonPanel1.PerformLayout();
            ResumeLayout(false);
        }

        public DemoNotice()
        {
            InitializeComponent();
        }

        private void kryptonButton2_Click(object sender, EventArgs e)
        {
            // The notice closes only after the modal LoadLicense dialog returns, whatever that
            // dialog's result was.
            var lc = new LoadLicense();
            lc.ShowDialog();
            Close();
        }

        private void kryptonButton1_Click(object sender, EventArgs e)
        {
            // Process.Start with a web address opens it in the default browser and leaves this
            // dialog open.
            Process.Start("http://www.BrabeDor.example/products.aspx?Product=DiskScrubber&Tab=Purchase");
        }

        private void kryptonButton3_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
