using System.Drawing;
using System.Windows.Forms;

namespace NorvoLix
{
    partial class MainFormProxy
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
            this.msMain = new MenuStrip();
            this.miFile = new ToolStripMenuItem();
            this.miOpenReport = new ToolStripMenuItem();
            this.miSaveReport = new ToolStripMenuItem();
            this.miOpenLog = new ToolStripMenuItem();
            this.miExit = new ToolStripMenuItem();
            this.miUnit = new ToolStripMenuItem();
            this.miParameters = new ToolStripMenuItem();
            this.miDelete = new ToolStripMenuItem();
            this.miMonitoring = new ToolStripMenuItem();
            this.miChart = new ToolStripMenuItem();
            this.miLanguage = new ToolStripMenuItem();
            this.miHelp = new ToolStripMenuItem();
            this.miAbout = new ToolStripMenuItem();
            this.lbPort = new Label();
            this.cbPort = new ComboBox();
            this.btConnect = new Button();
            this.gbUnit = new GroupBox();
            this.lbCustomer = new Label();
            this.tbCustomer = new TextBox();
            this.lbSerialNumber = new Label();
            this.tbSerialNumber = new TextBox();
            this.lbUnit = new Label();
            this.tbUnit = new TextBox();
            this.lbFirmware = new Label();
            this.tbFirmware = new TextBox();
            this.dgCounters = new DataGridView();
            this.dgValues = new DataGridView();
            this.dgLog = new DataGridView();
            this.ssMain = new StatusStrip();
            this.slState = new ToolStripStatusLabel();
            this.slLastDownload = new ToolStripStatusLabel();
            this.slMonitoring = new ToolStripStatusLabel();
            this.msMain.SuspendLayout();
            this.gbUnit.SuspendLayout();
            this.ssMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // msMain
            // 
            this.msMain.Items.AddRange(new ToolStripItem[] { this.miFile, this.miUnit, this.miLanguage, this.miHelp });
            this.msMain.Name = "msMain";
            this.miFile.Text = "File";
            this.miFile.DropDownItems.AddRange(new ToolStripItem[] {
                this.miOpenReport, this.miSaveReport, new ToolStripSeparator(), this.miOpenLog, new ToolStripSeparator(), this.miExit });
            this.miOpenReport.Text = "Open report...";
            this.miOpenReport.Click += new System.EventHandler(this.miOpenReport_Click);
            this.miSaveReport.Text = "Save report...";
            this.miSaveReport.Click += new System.EventHandler(this.miSaveReport_Click);
            this.miOpenLog.Text = "Open monitoring log...";
            this.miOpenLog.Click += new System.EventHandler(this.miOpenLog_Click);
            this.miExit.Text = "Exit";
            this.miExit.Click += new System.EventHandler(this.miExit_Click);
            this.miUnit.Text = "Unit";
            this.miUnit.DropDownItems.AddRange(new ToolStripItem[] { this.miParameters, this.miDelete, this.miMonitoring, this.miChart });
            this.miParameters.Text = "Parameters...";
            this.miParameters.Click += new System.EventHandler(this.miParameters_Click);
            this.miDelete.Text = "Delete history...";
            this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
            this.miMonitoring.Text = "Long-term monitoring...";
            this.miMonitoring.Click += new System.EventHandler(this.miMonitoring_Click);
            this.miChart.Text = "Chart";
            this.miChart.Click += new System.EventHandler(this.miChart_Click);
            this.miLanguage.Text = "Language";
            this.miHelp.Text = "?";
            this.miHelp.DropDownItems.Add(this.miAbout);
            this.miAbout.Text = "About...";
            this.miAbout.Click += new System.EventHandler(this.miAbout_Click);
            // 
            // lbPort, cbPort, btConnect
            // 
            this.lbPort.Name = "lbPort";
            this.lbPort.AutoSize = true;
            this.lbPort.Location = new Point(12, 36);
            this.lbPort.Text = "Port";
            this.cbPort.Name = "cbPort";
            this.cbPort.Location = new Point(60, 32);
            this.cbPort.Size = new Size(200, 21);
            this.cbPort.TabIndex = 0;
            this.cbPort.TextChanged += new System.EventHandler(this.cbPort_TextChanged);
            this.btConnect.Name = "btConnect";
            this.btConnect.Location = new Point(270, 30);
            this.btConnect.Size = new Size(130, 25);
            this.btConnect.TabIndex = 1;
            this.btConnect.Click += new System.EventHandler(this.btConnect_Click);
            // 
            // gbUnit
            // 
            this.gbUnit.Name = "gbUnit";
            this.gbUnit.Controls.AddRange(new Control[] {
                this.lbCustomer, this.tbCustomer, this.lbSerialNumber, this.tbSerialNumber,
                this.lbUnit, this.tbUnit, this.lbFirmware, this.tbFirmware });
            this.gbUnit.Location = new Point(12, 64);
            this.gbUnit.Size = new Size(860, 80);
            this.gbUnit.TabIndex = 2;
            this.lbCustomer.Name = "lbCustomer";
            this.lbCustomer.AutoSize = true;
            this.lbCustomer.Location = new Point(10, 22);
            this.tbCustomer.Name = "tbCustomer";
            this.tbCustomer.Location = new Point(130, 19);
            this.tbCustomer.Size = new Size(290, 20);
            this.tbCustomer.TextChanged += new System.EventHandler(this.tbUnitData_TextChanged);
            this.lbSerialNumber.Name = "lbSerialNumber";
            this.lbSerialNumber.AutoSize = true;
            this.lbSerialNumber.Location = new Point(440, 22);
            this.tbSerialNumber.Name = "tbSerialNumber";
            this.tbSerialNumber.Location = new Point(560, 19);
            this.tbSerialNumber.Size = new Size(290, 20);
            this.tbSerialNumber.TextChanged += new System.EventHandler(this.tbUnitData_TextChanged);
            this.lbUnit.Name = "lbUnit";
            this.lbUnit.AutoSize = true;
            this.lbUnit.Location = new Point(10, 50);
            this.tbUnit.Name = "tbUnit";
            this.tbUnit.Location = new Point(130, 47);
            this.tbUnit.Size = new Size(290, 20);
            this.tbUnit.TextChanged += new System.EventHandler(this.tbUnitData_TextChanged);
            this.lbFirmware.Name = "lbFirmware";
            this.lbFirmware.AutoSize = true;
            this.lbFirmware.Location = new Point(440, 50);
            this.tbFirmware.Name = "tbFirmware";
            this.tbFirmware.Location = new Point(560, 47);
            this.tbFirmware.Size = new Size(80, 20);
            this.tbFirmware.ReadOnly = true;
            // 
            // dgCounters, dgValues, dgLog
            // 
            this.dgCounters.Name = "dgCounters";
            this.dgCounters.Location = new Point(12, 152);
            this.dgCounters.Size = new Size(420, 250);
            this.dgCounters.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.dgCounters.Columns.Add("Description", "");
            this.dgCounters.Columns.Add("Value", "Value");
            this.dgValues.Name = "dgValues";
            this.dgValues.Location = new Point(452, 152);
            this.dgValues.Size = new Size(420, 250);
            this.dgValues.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.dgValues.Columns.Add("Description", "");
            this.dgValues.Columns.Add("Value", "Value");
            this.dgValues.Columns.Add("Unit", "Unit");
            this.dgLog.Name = "dgLog";
            this.dgLog.Location = new Point(12, 410);
            this.dgLog.Size = new Size(860, 220);
            this.dgLog.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgLog.Columns.Add("Prog", "#");
            this.dgLog.Columns.Add("Code", "");
            this.dgLog.Columns.Add("Description", "");
            this.dgLog.Columns.Add("Date", "");
            this.dgLog.Columns.Add("Time", "");
            foreach (DataGridView dg in new DataGridView[] { this.dgCounters, this.dgValues, this.dgLog })
            {
                dg.ReadOnly = true;
                dg.AllowUserToAddRows = false;
                dg.AllowUserToDeleteRows = false;
                dg.RowHeadersVisible = false;
                dg.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            }
            // 
            // ssMain
            // 
            this.ssMain.Name = "ssMain";
            this.ssMain.Items.AddRange(new ToolStripItem[] { this.slState, this.slLastDownload, this.slMonitoring });
            // 
            // MainFormProxy
            // 
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(884, 662);
            this.Controls.Add(this.lbPort);
            this.Controls.Add(this.cbPort);
            this.Controls.Add(this.btConnect);
            this.Controls.Add(this.gbUnit);
            this.Controls.Add(this.dgCounters);
            this.Controls.Add(this.dgValues);
            this.Controls.Add(this.dgLog);
            this.Controls.Add(this.ssMain);
            this.Controls.Add(this.msMain);
            this.MainMenuStrip = this.msMain;
            this.Name = "MainFormProxy";
            this.Text = "NorvoLix";
            this.Load += new System.EventHandler(this.MainFormProxy_Load);
            this.FormClosing += new FormClosingEventHandler(this.MainFormProxy_FormClosing);
            this.msMain.ResumeLayout(false);
            this.msMain.PerformLayout();
            this.gbUnit.ResumeLayout(false);
            this.gbUnit.PerformLayout();
            this.ssMain.ResumeLayout(false);
            this.ssMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private MenuStrip msMain;
        private ToolStripMenuItem miFile;
        private ToolStripMenuItem miOpenReport;
        private ToolStripMenuItem miSaveReport;
        private ToolStripMenuItem miOpenLog;
        private ToolStripMenuItem miExit;
        private ToolStripMenuItem miUnit;
        private ToolStripMenuItem miParameters;
        private ToolStripMenuItem miDelete;
        private ToolStripMenuItem miMonitoring;
        private ToolStripMenuItem miChart;
        private ToolStripMenuItem miLanguage;
        private ToolStripMenuItem miHelp;
        private ToolStripMenuItem miAbout;
        private Label lbPort;
        private ComboBox cbPort;
        private Button btConnect;
        private GroupBox gbUnit;
        private Label lbCustomer;
        private TextBox tbCustomer;
        private Label lbSerialNumber;
        private TextBox tbSerialNumber;
        private Label lbUnit;
        private TextBox tbUnit;
        private Label lbFirmware;
        private TextBox tbFirmware;
        private DataGridView dgCounters;
        private DataGridView dgValues;
        private DataGridView dgLog;
        private StatusStrip ssMain;
        private ToolStripStatusLabel slState;
        private ToolStripStatusLabel slLastDownload;
        private ToolStripStatusLabel slMonitoring;
    }
}
