using System;
using System.Reflection;
using System.Windows.Forms;

namespace Disk_Scrubber
{
    internal class About : ComponentFactory.Krypton.Toolkit.KryptonForm
    {
        private System.ComponentModel.IContainer components = null;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblProduct;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblVersion;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnOK;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            lblProduct = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            lblVersion = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            btnOK = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            ((System.ComponentModel.ISupportInitialize)kryptonPanel1).BeginInit();
            kryptonPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // kryptonPanel1
            // 
            kryptonPanel1.Controls.Add(lblProduct);
            kryptonPanel1.Controls.Add(lblVersion);
            kryptonPanel1.Controls.Add(btnOK);
            kryptonPanel1.Dock = DockStyle.Fill;
            kryptonPanel1.Location = new System.Drawing.Point(0, 0);
            kryptonPanel1.Name = "kryptonPanel1";
            kryptonPanel1.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelAlternate;
            kryptonPanel1.Size = new System.Drawing.Size(300, 110);
            kryptonPanel1.TabIndex = 0;
            // 
            // lblProduct
            // 
            lblProduct.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.TitleControl;
            lblProduct.Location = new System.Drawing.Point(12, 12);
            lblProduct.Name = "lblProduct";
            lblProduct.TabIndex = 0;
            lblProduct.Values.Text = "BrabeDor Disk Scrubber";
            // 
            // lblVersion
            // 
            lblVersion.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            lblVersion.Location = new System.Drawing.Point(14, 45);
            lblVersion.Name = "lblVersion";
            lblVersion.TabIndex = 1;
            // 
            // btnOK
            // 
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.Standalone;
            btnOK.Location = new System.Drawing.Point(198, 73);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(90, 25);
            btnOK.TabIndex = 2;
            btnOK.Values.Text = "OK";
            btnOK.Click += new EventHandler(btnOK_Click);
            // 
            // About
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(300, 110);
            Controls.Add(kryptonPanel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "About";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "About Disk Scrubber";
            ((System.ComponentModel.ISupportInitialize)kryptonPanel1).EndInit();
            kryptonPanel1.ResumeLayout(false);
            kryptonPanel1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code

        public About()
        {
            InitializeComponent();
            // the same version text that the splash draws
            lblVersion.Text = "Version: " + Assembly.GetExecutingAssembly().GetName().Version.ToString(3);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
