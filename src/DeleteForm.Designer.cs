using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorvoLix
{
    partial class DeleteForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeleteForm));
            this.ckDeleteTemp = new System.Windows.Forms.CheckBox();
            this.ckDeleteHistory = new System.Windows.Forms.CheckBox();
            this.ckDeleteStats = new System.Windows.Forms.CheckBox();
            this.btClose = new System.Windows.Forms.Button();
            this.btDelete = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ckDeleteTemp
            // 
            resources.ApplyResources(this.ckDeleteTemp, "ckDeleteTemp");
            this.ckDeleteTemp.Name = "ckDeleteTemp";
            this.ckDeleteTemp.UseVisualStyleBackColor = true;
            // 
            // ckDeleteHistory
            // 
            resources.ApplyResources(this.ckDeleteHistory, "ckDeleteHistory");
            this.ckDeleteHistory.Name = "ckDeleteHistory";
            this.ckDeleteHistory.UseVisualStyleBackColor = true;
            // 
            // ckDeleteStats
            // 
            resources.ApplyResources(this.ckDeleteStats, "ckDeleteStats");
            this.ckDeleteStats.Name = "ckDeleteStats";
            this.ckDeleteStats.UseVisualStyleBackColor = true;
            // 
            // btClose
            // 
            resources.ApplyResources(this.btClose, "btClose");
            this.btClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btClose.Name = "btClose";
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += new System.EventHandler(this.btClose_Click);
            // 
            // btDelete
            // 
            resources.ApplyResources(this.btDelete, "btDelete");
            this.btDelete.Name = "btDelete";
            this.btDelete.UseVisualStyleBackColor = true;
            this.btDelete.Click += new System.EventHandler(this.btDelete_Click);
            //
            // DeleteForm
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btClose;
            this.ControlBox = false;
            this.Controls.Add(this.ckDeleteTemp);
            this.Controls.Add(this.ckDeleteHistory);
            this.Controls.Add(this.btDelete);
            this.Controls.Add(this.ckDeleteStats);
            this.Controls.Add(this.btClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeleteForm";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private CheckBox ckDeleteTemp;
        private CheckBox ckDeleteHistory;
        private CheckBox ckDeleteStats;
        private Button btClose;
        private Button btDelete;
    }
}
