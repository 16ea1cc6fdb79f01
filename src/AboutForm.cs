/*
 * Shows a fixed-size, always-on-top about dialog that is centered on the screen, with a background
 * image and four text labels. The parameterless constructor leaves the dialog open until the user
 * closes it. The timed constructor also starts a timer, and its first tick closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace NorvoLix
{
    public class AboutForm : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer tmTimeoutClose;
        private Label lbPrilatixSoftwareService;
        private Label lbCopyright;
        private Label lbWebSite;
        private Label lbVersion;

        public AboutForm()
        {
            InitializeComponent();
        }

        public AboutForm(int timeoutSeconds) : this()
        {
            // Seconds become milliseconds, so 5 gives 5000. Timer.Interval must be at least 1, so
            // a timeout of zero or less throws here.
            tmTimeoutClose.Interval = timeoutSeconds * 1000;
            tmTimeoutClose.Enabled = true;
        }

        private void tmTimeoutClose_Tick(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Codice generato da Progettazione Windows Form

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.tmTimeoutClose = new System.Windows.Forms.Timer(components);
            this.lbPrilatixSoftwareService = new System.Windows.Forms.Label();
            this.lbCopyright = new System.Windows.Forms.Label();
            this.lbWebSite = new System.Windows.Forms.Label();
            this.lbVersion = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tmTimeoutClose
            // 
            this.tmTimeoutClose.Tick += new System.EventHandler(this.tmTimeoutClose_Tick);
            // 
            // lbPrilatixSoftwareService
            // 
            this.lbPrilatixSoftwareService.AutoSize = true;
            this.lbPrilatixSoftwareService.BackColor = System.Drawing.Color.Transparent;
            this.lbPrilatixSoftwareService.Location = new System.Drawing.Point(3, 365);
            this.lbPrilatixSoftwareService.Name = "lbPrilatixSoftwareService";
            this.lbPrilatixSoftwareService.Size = new System.Drawing.Size(111, 13);
            this.lbPrilatixSoftwareService.TabIndex = 0;
            this.lbPrilatixSoftwareService.Text = "Prilatix software service";
            // 
            // lbCopyright
            // 
            this.lbCopyright.AutoSize = true;
            this.lbCopyright.BackColor = System.Drawing.Color.Transparent;
            this.lbCopyright.Location = new System.Drawing.Point(3, 381);
            this.lbCopyright.Name = "lbCopyright";
            this.lbCopyright.Size = new System.Drawing.Size(269, 13);
            this.lbCopyright.TabIndex = 1;
            this.lbCopyright.Text = "copyright 2002 - 2023 Prilatix Gmbh - All rights reserved - ";
            // 
            // lbWebSite
            // 
            this.lbWebSite.AutoSize = true;
            this.lbWebSite.BackColor = System.Drawing.Color.Transparent;
            this.lbWebSite.ForeColor = System.Drawing.Color.MediumBlue;
            this.lbWebSite.Location = new System.Drawing.Point(268, 381);
            this.lbWebSite.Name = "lbWebSite";
            this.lbWebSite.Size = new System.Drawing.Size(76, 13);
            this.lbWebSite.TabIndex = 2;
            this.lbWebSite.Text = "www.prilatix.example";
            // 
            // lbVersion
            // 
            this.lbVersion.AutoSize = true;
            this.lbVersion.BackColor = System.Drawing.Color.Transparent;
            this.lbVersion.Location = new System.Drawing.Point(410, 6);
            this.lbVersion.Name = "lbVersion";
            this.lbVersion.Size = new System.Drawing.Size(60, 13);
            this.lbVersion.TabIndex = 3;
            this.lbVersion.Text = "Version 4.0";
            // 
            // AboutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(480, 400);
            this.Controls.Add(this.lbVersion);
            this.Controls.Add(this.lbWebSite);
            this.Controls.Add(this.lbCopyright);
            this.Controls.Add(this.lbPrilatixSoftwareService);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
