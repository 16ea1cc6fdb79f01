using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorvoLix
{
    partial class ConnectFrm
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectFrm));
            this.lbOperationInProgress = new System.Windows.Forms.Label();
            this.pbConnecting = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lbOperationInProgress
            // 
            resources.ApplyResources(this.lbOperationInProgress, "lbOperationInProgress");
            this.lbOperationInProgress.Name = "lbOperationInProgress";
            // 
            // pbConnecting
            // 
            resources.ApplyResources(this.pbConnecting, "pbConnecting");
            this.pbConnecting.Name = "pbConnecting";
            this.pbConnecting.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // ConnectFrm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.pbConnecting);
            this.Controls.Add(this.lbOperationInProgress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectFrm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConnectFrm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label lbOperationInProgress;
        private ProgressBar pbConnecting;
    }
}
