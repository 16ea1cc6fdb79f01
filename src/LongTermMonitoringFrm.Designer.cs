namespace NorvoLix
{
    partial class LongTermMonitoringFrm
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LongTermMonitoringFrm));
            this.gbConfiguration = new System.Windows.Forms.GroupBox();
            this.nudInterval = new System.Windows.Forms.NumericUpDown();
            this.lbInterval = new System.Windows.Forms.Label();
            this.dtpStopTime = new System.Windows.Forms.DateTimePicker();
            this.lbStopTime = new System.Windows.Forms.Label();
            this.dtpStartTime = new System.Windows.Forms.DateTimePicker();
            this.lbStartTime = new System.Windows.Forms.Label();
            this.dtpStopDate = new System.Windows.Forms.DateTimePicker();
            this.dtpStartDate = new System.Windows.Forms.DateTimePicker();
            this.lbStopDate = new System.Windows.Forms.Label();
            this.lbStartDate = new System.Windows.Forms.Label();
            this.gbMonitor = new System.Windows.Forms.GroupBox();
            this.gbFlags = new System.Windows.Forms.GroupBox();
            this.cbSetPointReached = new System.Windows.Forms.CheckBox();
            this.cbDoorOpen = new System.Windows.Forms.CheckBox();
            this.cbError = new System.Windows.Forms.CheckBox();
            this.gbProbes = new System.Windows.Forms.GroupBox();
            this.tbSensor4 = new System.Windows.Forms.TextBox();
            this.lbSensor4Um = new System.Windows.Forms.Label();
            this.lbTempSensor4 = new System.Windows.Forms.Label();
            this.tbSensor3 = new System.Windows.Forms.TextBox();
            this.lbSensor3Um = new System.Windows.Forms.Label();
            this.lbTempSensor3 = new System.Windows.Forms.Label();
            this.tbSensor2 = new System.Windows.Forms.TextBox();
            this.lbSensor2Um = new System.Windows.Forms.Label();
            this.lbTempSensor2 = new System.Windows.Forms.Label();
            this.tbSensor1 = new System.Windows.Forms.TextBox();
            this.lbSensor1Um = new System.Windows.Forms.Label();
            this.lbTempSensor1 = new System.Windows.Forms.Label();
            this.btStop = new System.Windows.Forms.Button();
            this.btStart = new System.Windows.Forms.Button();
            this.gbConfiguration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudInterval)).BeginInit();
            this.gbMonitor.SuspendLayout();
            this.gbFlags.SuspendLayout();
            this.gbProbes.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbConfiguration
            // 
            resources.ApplyResources(this.gbConfiguration, "gbConfiguration");
            this.gbConfiguration.Controls.Add(this.nudInterval);
            this.gbConfiguration.Controls.Add(this.lbInterval);
            this.gbConfiguration.Controls.Add(this.dtpStopTime);
            this.gbConfiguration.Controls.Add(this.lbStopTime);
            this.gbConfiguration.Controls.Add(this.dtpStartTime);
            this.gbConfiguration.Controls.Add(this.lbStartTime);
            this.gbConfiguration.Controls.Add(this.dtpStopDate);
            this.gbConfiguration.Controls.Add(this.dtpStartDate);
            this.gbConfiguration.Controls.Add(this.lbStopDate);
            this.gbConfiguration.Controls.Add(this.lbStartDate);
            this.gbConfiguration.Name = "gbConfiguration";
            this.gbConfiguration.TabStop = false;
            // 
            // nudInterval
            // 
            resources.ApplyResources(this.nudInterval, "nudInterval");
            this.nudInterval.Name = "nudInterval";
            // 
            // lbInterval
            // 
            resources.ApplyResources(this.lbInterval, "lbInterval");
            this.lbInterval.Name = "lbInterval";
            // 
            // dtpStopTime
            // 
            resources.ApplyResources(this.dtpStopTime, "dtpStopTime");
            this.dtpStopTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpStopTime.Name = "dtpStopTime";
            // 
            // lbStopTime
            // 
            resources.ApplyResources(this.lbStopTime, "lbStopTime");
            this.lbStopTime.Name = "lbStopTime";
            // 
            // dtpStartTime
            // 
            resources.ApplyResources(this.dtpStartTime, "dtpStartTime");
            this.dtpStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpStartTime.Name = "dtpStartTime";
            // 
            // lbStartTime
            // 
            resources.ApplyResources(this.lbStartTime, "lbStartTime");
            this.lbStartTime.Name = "lbStartTime";
            // 
            // dtpStopDate
            // 
            resources.ApplyResources(this.dtpStopDate, "dtpStopDate");
            this.dtpStopDate.Name = "dtpStopDate";
            // 
            // dtpStartDate
            // 
            resources.ApplyResources(this.dtpStartDate, "dtpStartDate");
            this.dtpStartDate.Name = "dtpStartDate";
            // 
            // lbStopDate
            // 
            resources.ApplyResources(this.lbStopDate, "lbStopDate");
            this.lbStopDate.Name = "lbStopDate";
            // 
            // lbStartDate
            // 
            resources.ApplyResources(this.lbStartDate, "lbStartDate");
            this.lbStartDate.Name = "lbStartDate";
            // 
            // gbMonitor
            // 
            resources.ApplyResources(this.gbMonitor, "gbMonitor");
            this.gbMonitor.Controls.Add(this.gbFlags);
            this.gbMonitor.Controls.Add(this.gbProbes);
            this.gbMonitor.Name = "gbMonitor";
            this.gbMonitor.TabStop = false;
            // 
            // gbFlags
            // 
            resources.ApplyResources(this.gbFlags, "gbFlags");
            this.gbFlags.Controls.Add(this.cbSetPointReached);
            this.gbFlags.Controls.Add(this.cbDoorOpen);
            this.gbFlags.Controls.Add(this.cbError);
            this.gbFlags.Name = "gbFlags";
            this.gbFlags.TabStop = false;
            // 
            // cbSetPointReached
            // 
            resources.ApplyResources(this.cbSetPointReached, "cbSetPointReached");
            this.cbSetPointReached.Name = "cbSetPointReached";
            this.cbSetPointReached.UseVisualStyleBackColor = true;
            // 
            // cbDoorOpen
            // 
            resources.ApplyResources(this.cbDoorOpen, "cbDoorOpen");
            this.cbDoorOpen.Name = "cbDoorOpen";
            this.cbDoorOpen.UseVisualStyleBackColor = true;
            // 
            // cbError
            // 
            resources.ApplyResources(this.cbError, "cbError");
            this.cbError.Name = "cbError";
            this.cbError.UseVisualStyleBackColor = true;
            // 
            // gbProbes
            // 
            resources.ApplyResources(this.gbProbes, "gbProbes");
            this.gbProbes.Controls.Add(this.tbSensor4);
            this.gbProbes.Controls.Add(this.lbSensor4Um);
            this.gbProbes.Controls.Add(this.lbTempSensor4);
            this.gbProbes.Controls.Add(this.tbSensor3);
            this.gbProbes.Controls.Add(this.lbSensor3Um);
            this.gbProbes.Controls.Add(this.lbTempSensor3);
            this.gbProbes.Controls.Add(this.tbSensor2);
            this.gbProbes.Controls.Add(this.lbSensor2Um);
            this.gbProbes.Controls.Add(this.lbTempSensor2);
            this.gbProbes.Controls.Add(this.tbSensor1);
            this.gbProbes.Controls.Add(this.lbSensor1Um);
            this.gbProbes.Controls.Add(this.lbTempSensor1);
            this.gbProbes.Name = "gbProbes";
            this.gbProbes.TabStop = false;
            // 
            // tbSensor4
            // 
            resources.ApplyResources(this.tbSensor4, "tbSensor4");
            this.tbSensor4.Name = "tbSensor4";
            // 
            // lbSensor4Um
            // 
            resources.ApplyResources(this.lbSensor4Um, "lbSensor4Um");
            this.lbSensor4Um.Name = "lbSensor4Um";
            // 
            // lbTempSensor4
            // 
            resources.ApplyResources(this.lbTempSensor4, "lbTempSensor4");
            this.lbTempSensor4.Name = "lbTempSensor4";
            // 
            // tbSensor3
            // 
            resources.ApplyResources(this.tbSensor3, "tbSensor3");
            this.tbSensor3.Name = "tbSensor3";
            // 
            // lbSensor3Um
            // 
            resources.ApplyResources(this.lbSensor3Um, "lbSensor3Um");
            this.lbSensor3Um.Name = "lbSensor3Um";
            // 
            // lbTempSensor3
            // 
            resources.ApplyResources(this.lbTempSensor3, "lbTempSensor3");
            this.lbTempSensor3.Name = "lbTempSensor3";
            // 
            // tbSensor2
            // 
            resources.ApplyResources(this.tbSensor2, "tbSensor2");
            this.tbSensor2.Name = "tbSensor2";
            // 
            // lbSensor2Um
            // 
            resources.ApplyResources(this.lbSensor2Um, "lbSensor2Um");
            this.lbSensor2Um.Name = "lbSensor2Um";
            // 
            // lbTempSensor2
            // 
            resources.ApplyResources(this.lbTempSensor2, "lbTempSensor2");
            this.lbTempSensor2.Name = "lbTempSensor2";
            // 
            // tbSensor1
            // 
            resources.ApplyResources(this.tbSensor1, "tbSensor1");
            this.tbSensor1.Name = "tbSensor1";
            // 
            // lbSensor1Um
            // 
            resources.ApplyResources(this.lbSensor1Um, "lbSensor1Um");
            this.lbSensor1Um.Name = "lbSensor1Um";
            // 
            // lbTempSensor1
            // 
            resources.ApplyResources(this.lbTempSensor1, "lbTempSensor1");
            this.lbTempSensor1.Name = "lbTempSensor1";
            // 
            // btStop
            // 
            resources.ApplyResources(this.btStop, "btStop");
            this.btStop.Name = "btStop";
            this.btStop.UseVisualStyleBackColor = true;
            this.btStop.Click += new System.EventHandler(this.btStop_Click);
            // 
            // btStart
            // 
            resources.ApplyResources(this.btStart, "btStart");
            this.btStart.Name = "btStart";
            this.btStart.UseVisualStyleBackColor = true;
            this.btStart.Click += new System.EventHandler(this.btStart_Click);
            // 
            // LongTermMonitoringFrm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btStart);
            this.Controls.Add(this.btStop);
            this.Controls.Add(this.gbMonitor);
            this.Controls.Add(this.gbConfiguration);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LongTermMonitoringFrm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LongTermMonitoringFrm_FormClosing);
            this.Load += new System.EventHandler(this.LongTermMonitoringFrm_Load);
            this.gbConfiguration.ResumeLayout(false);
            this.gbConfiguration.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudInterval)).EndInit();
            this.gbMonitor.ResumeLayout(false);
            this.gbFlags.ResumeLayout(false);
            this.gbFlags.PerformLayout();
            this.gbProbes.ResumeLayout(false);
            this.gbProbes.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox gbConfiguration;
        private System.Windows.Forms.Label lbInterval;
        private System.Windows.Forms.DateTimePicker dtpStopTime;
        private System.Windows.Forms.Label lbStopTime;
        private System.Windows.Forms.DateTimePicker dtpStartTime;
        private System.Windows.Forms.Label lbStartTime;
        private System.Windows.Forms.DateTimePicker dtpStopDate;
        private System.Windows.Forms.DateTimePicker dtpStartDate;
        private System.Windows.Forms.Label lbStopDate;
        private System.Windows.Forms.Label lbStartDate;
        private System.Windows.Forms.NumericUpDown nudInterval;
        private System.Windows.Forms.GroupBox gbMonitor;
        private System.Windows.Forms.GroupBox gbProbes;
        private System.Windows.Forms.Label lbSensor1Um;
        private System.Windows.Forms.Label lbTempSensor1;
        private System.Windows.Forms.GroupBox gbFlags;
        private System.Windows.Forms.CheckBox cbSetPointReached;
        private System.Windows.Forms.CheckBox cbDoorOpen;
        private System.Windows.Forms.CheckBox cbError;
        private System.Windows.Forms.TextBox tbSensor4;
        private System.Windows.Forms.Label lbSensor4Um;
        private System.Windows.Forms.Label lbTempSensor4;
        private System.Windows.Forms.TextBox tbSensor3;
        private System.Windows.Forms.Label lbSensor3Um;
        private System.Windows.Forms.Label lbTempSensor3;
        private System.Windows.Forms.TextBox tbSensor2;
        private System.Windows.Forms.Label lbSensor2Um;
        private System.Windows.Forms.Label lbTempSensor2;
        private System.Windows.Forms.TextBox tbSensor1;
        private System.Windows.Forms.Button btStop;
        private System.Windows.Forms.Button btStart;
    }
}
