/*
 * A fixed-size modal dialog with a caption, a word-wrapped message label and an Ok button that
 * closes it. The constructor fills in the text and then sizes the window around the wrapped label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Disk_Scrubber
{
    internal class Message : ComponentFactory.Krypton.Toolkit.KryptonForm
    {
        private System.ComponentModel.IContainer components = null;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnOK;
        private ComponentFactory.Krypton.Toolkit.KryptonWrapLabel txtMessage;

        /// <summary>
        /// Releases the designer component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            btnOK = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            txtMessage = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
            ((System.ComponentModel.ISupportInitialize)kryptonPanel1).BeginInit();
            kryptonPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // kryptonPanel1
            // 
            kryptonPanel1.Controls.Add(btnOK);
            kryptonPanel1.Controls.Add(txtMessage);
            kryptonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            kryptonPanel1.Location = new System.Drawing.Point(0, 0);
            kryptonPanel1.Name = "kryptonPanel1";
            kryptonPanel1.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            kryptonPanel1.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelAlternate;
            kryptonPanel1.Size = new System.Drawing.Size(356, 65);
            kryptonPanel1.TabIndex = 0;
            // 
            // btnOK
            // 
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.Standalone;
            btnOK.Location = new System.Drawing.Point(254, 28);
            btnOK.Name = "btnOK";
            btnOK.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            btnOK.Size = new System.Drawing.Size(90, 25);
            btnOK.TabIndex = 1;
            btnOK.Text = "Ok";
            btnOK.Values.ExtraText = "";
            btnOK.Values.Image = null;
            btnOK.Values.ImageStates.ImageCheckedNormal = null;
            btnOK.Values.ImageStates.ImageCheckedPressed = null;
            btnOK.Values.ImageStates.ImageCheckedTracking = null;
            btnOK.Values.Text = "Ok";
            btnOK.Click += new System.EventHandler(btnOK_Click);
            // 
            // txtMessage
            // 
            txtMessage.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            txtMessage.ForeColor = System.Drawing.Color.FromArgb(21, 66, 139);
            txtMessage.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            txtMessage.Location = new System.Drawing.Point(13, 13);
            txtMessage.MaximumSize = new System.Drawing.Size(300, 100);
            txtMessage.Name = "txtMessage";
            txtMessage.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            txtMessage.Size = new System.Drawing.Size(52, 13);
            txtMessage.TabIndex = 0;
            txtMessage.Text = "Message";
            // 
            // Message
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(356, 65);
            Controls.Add(kryptonPanel1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Name = "Message";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Message";
            TopMost = true;
            ((System.ComponentModel.ISupportInitialize)kryptonPanel1).EndInit();
            kryptonPanel1.ResumeLayout(false);
            kryptonPanel1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code

        /// <summary>
        /// InitializeComponent must run first because it creates txtMessage, which is filled and
        /// then measured here.
        /// </summary>
        public Message(string Caption, string Message)
        {
            InitializeComponent();
            Text = Caption;
            txtMessage.Text = Message;

            // The label wraps within its 300 by 100 maximum, so the window grows with the text up
            // to about 350 by 190.
            Width = txtMessage.Width + 50;
            Height = txtMessage.Height + 90;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
