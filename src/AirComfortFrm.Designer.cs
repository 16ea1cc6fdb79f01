namespace NorvoLix
{
	partial class AirComfortFrm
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
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AirComfortFrm));
			this.gbConfiguration = new System.Windows.Forms.GroupBox();
			this.cbAddress = new System.Windows.Forms.ComboBox();
			this.lbAddress = new System.Windows.Forms.Label();
			this.pnRegulationMode = new System.Windows.Forms.Panel();
			this.rbRegulationModeFan = new System.Windows.Forms.RadioButton();
			this.lbRegulationMode = new System.Windows.Forms.Label();
			this.rbRegulationModeValve = new System.Windows.Forms.RadioButton();
			this.pnUnitDisplay = new System.Windows.Forms.Panel();
			this.rbUnitDisplayFahrenheit = new System.Windows.Forms.RadioButton();
			this.lbUnitDisplay = new System.Windows.Forms.Label();
			this.rbUnitDisplayCelsius = new System.Windows.Forms.RadioButton();
			this.gbRegulations = new System.Windows.Forms.GroupBox();
			this.avH2 = new NorvoLix.AnalogValue();
			this.avH1 = new NorvoLix.AnalogValue();
			this.avSt = new NorvoLix.AnalogValue();
			this.gbSignallings = new System.Windows.Forms.GroupBox();
			this.lbA20 = new System.Windows.Forms.Label();
			this.cbA20 = new System.Windows.Forms.ComboBox();
			this.lbA19 = new System.Windows.Forms.Label();
			this.cbA19 = new System.Windows.Forms.ComboBox();
			this.lbA18 = new System.Windows.Forms.Label();
			this.cbA18 = new System.Windows.Forms.ComboBox();
			this.lbA17 = new System.Windows.Forms.Label();
			this.cbA17 = new System.Windows.Forms.ComboBox();
			this.lbA16 = new System.Windows.Forms.Label();
			this.cbA16 = new System.Windows.Forms.ComboBox();
			this.lbA15 = new System.Windows.Forms.Label();
			this.cbA15 = new System.Windows.Forms.ComboBox();
			this.lbA14 = new System.Windows.Forms.Label();
			this.cbA14 = new System.Windows.Forms.ComboBox();
			this.lbA13 = new System.Windows.Forms.Label();
			this.cbA13 = new System.Windows.Forms.ComboBox();
			this.lbA12 = new System.Windows.Forms.Label();
			this.cbA12 = new System.Windows.Forms.ComboBox();
			this.lbA11 = new System.Windows.Forms.Label();
			this.cbA11 = new System.Windows.Forms.ComboBox();
			this.lbA10 = new System.Windows.Forms.Label();
			this.cbA10 = new System.Windows.Forms.ComboBox();
			this.lbA9 = new System.Windows.Forms.Label();
			this.cbA9 = new System.Windows.Forms.ComboBox();
			this.lbA8 = new System.Windows.Forms.Label();
			this.cbA8 = new System.Windows.Forms.ComboBox();
			this.lbA7 = new System.Windows.Forms.Label();
			this.cbA7 = new System.Windows.Forms.ComboBox();
			this.lbA6 = new System.Windows.Forms.Label();
			this.cbA6 = new System.Windows.Forms.ComboBox();
			this.lbA5 = new System.Windows.Forms.Label();
			this.cbA5 = new System.Windows.Forms.ComboBox();
			this.lbA4 = new System.Windows.Forms.Label();
			this.cbA4 = new System.Windows.Forms.ComboBox();
			this.lbA3 = new System.Windows.Forms.Label();
			this.cbA3 = new System.Windows.Forms.ComboBox();
			this.lbA2 = new System.Windows.Forms.Label();
			this.cbA2 = new System.Windows.Forms.ComboBox();
			this.lbA1 = new System.Windows.Forms.Label();
			this.cbA1 = new System.Windows.Forms.ComboBox();
			this.cultureManager = new Infralution.Localization.CultureManager(this.components);
			this.gbOptions = new System.Windows.Forms.GroupBox();
			this.cbExtendedOptions = new System.Windows.Forms.ComboBox();
			this.lbExtendedOptions = new System.Windows.Forms.Label();
			this.cbStandBy = new System.Windows.Forms.ComboBox();
			this.lbStandBy = new System.Windows.Forms.Label();
			this.cbLanSynchronization = new System.Windows.Forms.ComboBox();
			this.lbLanSynchronization = new System.Windows.Forms.Label();
			this.cbInternalFanFeature = new System.Windows.Forms.ComboBox();
			this.lbInternalFanFeature = new System.Windows.Forms.Label();
			this.btDefault = new System.Windows.Forms.Button();
			this.btWrite = new System.Windows.Forms.Button();
			this.gbConfiguration.SuspendLayout();
			this.pnRegulationMode.SuspendLayout();
			this.pnUnitDisplay.SuspendLayout();
			this.gbRegulations.SuspendLayout();
			this.gbSignallings.SuspendLayout();
			this.gbOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbConfiguration
			// 
			this.gbConfiguration.Controls.Add(this.cbAddress);
			this.gbConfiguration.Controls.Add(this.lbAddress);
			this.gbConfiguration.Controls.Add(this.pnRegulationMode);
			this.gbConfiguration.Controls.Add(this.pnUnitDisplay);
			resources.ApplyResources(this.gbConfiguration, "gbConfiguration");
			this.gbConfiguration.Name = "gbConfiguration";
			this.gbConfiguration.TabStop = false;
			// 
			// cbAddress
			// 
			this.cbAddress.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.cbAddress, "cbAddress");
			this.cbAddress.FormattingEnabled = true;
			this.cbAddress.Items.AddRange(new object[] {
				resources.GetString("cbAddress.Items"),
				resources.GetString("cbAddress.Items1"),
				resources.GetString("cbAddress.Items2"),
				resources.GetString("cbAddress.Items3"),
				resources.GetString("cbAddress.Items4"),
				resources.GetString("cbAddress.Items5"),
				resources.GetString("cbAddress.Items6"),
				resources.GetString("cbAddress.Items7"),
				resources.GetString("cbAddress.Items8"),
				resources.GetString("cbAddress.Items9"),
				resources.GetString("cbAddress.Items10"),
				resources.GetString("cbAddress.Items11"),
				resources.GetString("cbAddress.Items12"),
				resources.GetString("cbAddress.Items13"),
				resources.GetString("cbAddress.Items14"),
				resources.GetString("cbAddress.Items15"),
				resources.GetString("cbAddress.Items16"),
				resources.GetString("cbAddress.Items17"),
				resources.GetString("cbAddress.Items18")});
			this.cbAddress.Name = "cbAddress";
			// 
			// lbAddress
			// 
			resources.ApplyResources(this.lbAddress, "lbAddress");
			this.lbAddress.Name = "lbAddress";
			// 
			// pnRegulationMode
			// 
			this.pnRegulationMode.Controls.Add(this.rbRegulationModeFan);
			this.pnRegulationMode.Controls.Add(this.lbRegulationMode);
			this.pnRegulationMode.Controls.Add(this.rbRegulationModeValve);
			resources.ApplyResources(this.pnRegulationMode, "pnRegulationMode");
			this.pnRegulationMode.Name = "pnRegulationMode";
			// 
			// rbRegulationModeFan
			// 
			resources.ApplyResources(this.rbRegulationModeFan, "rbRegulationModeFan");
			this.rbRegulationModeFan.Name = "rbRegulationModeFan";
			this.rbRegulationModeFan.UseVisualStyleBackColor = true;
			// 
			// lbRegulationMode
			// 
			resources.ApplyResources(this.lbRegulationMode, "lbRegulationMode");
			this.lbRegulationMode.Name = "lbRegulationMode";
			// 
			// rbRegulationModeValve
			// 
			resources.ApplyResources(this.rbRegulationModeValve, "rbRegulationModeValve");
			this.rbRegulationModeValve.Checked = true;
			this.rbRegulationModeValve.Name = "rbRegulationModeValve";
			this.rbRegulationModeValve.TabStop = true;
			this.rbRegulationModeValve.UseVisualStyleBackColor = true;
			// 
			// pnUnitDisplay
			// 
			this.pnUnitDisplay.Controls.Add(this.rbUnitDisplayFahrenheit);
			this.pnUnitDisplay.Controls.Add(this.lbUnitDisplay);
			this.pnUnitDisplay.Controls.Add(this.rbUnitDisplayCelsius);
			resources.ApplyResources(this.pnUnitDisplay, "pnUnitDisplay");
			this.pnUnitDisplay.Name = "pnUnitDisplay";
			// 
			// rbUnitDisplayFahrenheit
			// 
			resources.ApplyResources(this.rbUnitDisplayFahrenheit, "rbUnitDisplayFahrenheit");
			this.rbUnitDisplayFahrenheit.Name = "rbUnitDisplayFahrenheit";
			this.rbUnitDisplayFahrenheit.UseVisualStyleBackColor = true;
			// 
			// lbUnitDisplay
			// 
			resources.ApplyResources(this.lbUnitDisplay, "lbUnitDisplay");
			this.lbUnitDisplay.Name = "lbUnitDisplay";
			// 
			// rbUnitDisplayCelsius
			// 
			resources.ApplyResources(this.rbUnitDisplayCelsius, "rbUnitDisplayCelsius");
			this.rbUnitDisplayCelsius.Checked = true;
			this.rbUnitDisplayCelsius.Name = "rbUnitDisplayCelsius";
			this.rbUnitDisplayCelsius.TabStop = true;
			this.rbUnitDisplayCelsius.UseVisualStyleBackColor = true;
			this.rbUnitDisplayCelsius.CheckedChanged += new System.EventHandler(this.rbUnitDisplayCelsius_CheckedChanged);
			// 
			// gbRegulations
			// 
			this.gbRegulations.Controls.Add(this.avH2);
			this.gbRegulations.Controls.Add(this.avH1);
			this.gbRegulations.Controls.Add(this.avSt);
			resources.ApplyResources(this.gbRegulations, "gbRegulations");
			this.gbRegulations.Name = "gbRegulations";
			this.gbRegulations.TabStop = false;
			// 
			// avH2
			// 
			this.avH2.Caption = "H2";
			this.avH2.Description = "Histereses alarme alta temperatura";
			resources.ApplyResources(this.avH2, "avH2");
			this.avH2.IgnoreEdit = true;
			this.avH2.IsAbsolute = false;
			this.avH2.IsCelsius = true;
			this.avH2.MaxValue = 15;
			this.avH2.MinValue = 3;
			this.avH2.Name = "avH2";
			this.avH2.Value = 5;
			// 
			// avH1
			// 
			this.avH1.Caption = "H1";
			this.avH1.Description = "Regulagem histereses temperatura interna";
			resources.ApplyResources(this.avH1, "avH1");
			this.avH1.IgnoreEdit = true;
			this.avH1.IsAbsolute = false;
			this.avH1.IsCelsius = true;
			this.avH1.MaxValue = 10;
			this.avH1.MinValue = 2;
			this.avH1.Name = "avH1";
			this.avH1.Value = 5;
			// 
			// avSt
			// 
			this.avSt.Caption = "St";
			this.avSt.Description = "Regulagem set point temperatura interna";
			resources.ApplyResources(this.avSt, "avSt");
			this.avSt.IgnoreEdit = true;
			this.avSt.IsAbsolute = true;
			this.avSt.IsCelsius = true;
			this.avSt.MaxValue = 68;
			this.avSt.MinValue = 20;
			this.avSt.Name = "avSt";
			this.avSt.Value = 50;
			// 
			// gbSignallings
			// 
			this.gbSignallings.Controls.Add(this.lbA20);
			this.gbSignallings.Controls.Add(this.cbA20);
			this.gbSignallings.Controls.Add(this.lbA19);
			this.gbSignallings.Controls.Add(this.cbA19);
			this.gbSignallings.Controls.Add(this.lbA18);
			this.gbSignallings.Controls.Add(this.cbA18);
			this.gbSignallings.Controls.Add(this.lbA17);
			this.gbSignallings.Controls.Add(this.cbA17);
			this.gbSignallings.Controls.Add(this.lbA16);
			this.gbSignallings.Controls.Add(this.cbA16);
			this.gbSignallings.Controls.Add(this.lbA15);
			this.gbSignallings.Controls.Add(this.cbA15);
			this.gbSignallings.Controls.Add(this.lbA14);
			this.gbSignallings.Controls.Add(this.cbA14);
			this.gbSignallings.Controls.Add(this.lbA13);
			this.gbSignallings.Controls.Add(this.cbA13);
			this.gbSignallings.Controls.Add(this.lbA12);
			this.gbSignallings.Controls.Add(this.cbA12);
			this.gbSignallings.Controls.Add(this.lbA11);
			this.gbSignallings.Controls.Add(this.cbA11);
			this.gbSignallings.Controls.Add(this.lbA10);
			this.gbSignallings.Controls.Add(this.cbA10);
			this.gbSignallings.Controls.Add(this.lbA9);
			this.gbSignallings.Controls.Add(this.cbA9);
			this.gbSignallings.Controls.Add(this.lbA8);
			this.gbSignallings.Controls.Add(this.cbA8);
			this.gbSignallings.Controls.Add(this.lbA7);
			this.gbSignallings.Controls.Add(this.cbA7);
			this.gbSignallings.Controls.Add(this.lbA6);
			this.gbSignallings.Controls.Add(this.cbA6);
			this.gbSignallings.Controls.Add(this.lbA5);
			this.gbSignallings.Controls.Add(this.cbA5);
			this.gbSignallings.Controls.Add(this.lbA4);
			this.gbSignallings.Controls.Add(this.cbA4);
			this.gbSignallings.Controls.Add(this.lbA3);
			this.gbSignallings.Controls.Add(this.cbA3);
			this.gbSignallings.Controls.Add(this.lbA2);
			this.gbSignallings.Controls.Add(this.cbA2);
			this.gbSignallings.Controls.Add(this.lbA1);
			this.gbSignallings.Controls.Add(this.cbA1);
			resources.ApplyResources(this.gbSignallings, "gbSignallings");
			this.gbSignallings.Name = "gbSignallings";
			this.gbSignallings.TabStop = false;
			// 
			// lbA20
			// 
			resources.ApplyResources(this.lbA20, "lbA20");
			this.lbA20.Name = "lbA20";
			// 
			// cbA20
			// 
			resources.ApplyResources(this.cbA20, "cbA20");
			this.cbA20.FormattingEnabled = true;
			this.cbA20.Items.AddRange(new object[] {
				resources.GetString("cbA20.Items"),
				resources.GetString("cbA20.Items1"),
				resources.GetString("cbA20.Items2"),
				resources.GetString("cbA20.Items3")});
			this.cbA20.Name = "cbA20";
			// 
			// lbA19
			// 
			resources.ApplyResources(this.lbA19, "lbA19");
			this.lbA19.Name = "lbA19";
			// 
			// cbA19
			// 
			resources.ApplyResources(this.cbA19, "cbA19");
			this.cbA19.FormattingEnabled = true;
			this.cbA19.Items.AddRange(new object[] {
				resources.GetString("cbA19.Items"),
				resources.GetString("cbA19.Items1"),
				resources.GetString("cbA19.Items2"),
				resources.GetString("cbA19.Items3")});
			this.cbA19.Name = "cbA19";
			// 
			// lbA18
			// 
			resources.ApplyResources(this.lbA18, "lbA18");
			this.lbA18.Name = "lbA18";
			// 
			// cbA18
			// 
			resources.ApplyResources(this.cbA18, "cbA18");
			this.cbA18.FormattingEnabled = true;
			this.cbA18.Items.AddRange(new object[] {
				resources.GetString("cbA18.Items"),
				resources.GetString("cbA18.Items1"),
				resources.GetString("cbA18.Items2"),
				resources.GetString("cbA18.Items3")});
			this.cbA18.Name = "cbA18";
			// 
			// lbA17
			// 
			resources.ApplyResources(this.lbA17, "lbA17");
			this.lbA17.Name = "lbA17";
			// 
			// cbA17
			// 
			resources.ApplyResources(this.cbA17, "cbA17");
			this.cbA17.FormattingEnabled = true;
			this.cbA17.Items.AddRange(new object[] {
				resources.GetString("cbA17.Items"),
				resources.GetString("cbA17.Items1"),
				resources.GetString("cbA17.Items2"),
				resources.GetString("cbA17.Items3")});
			this.cbA17.Name = "cbA17";
			// 
			// lbA16
			// 
			resources.ApplyResources(this.lbA16, "lbA16");
			this.lbA16.Name = "lbA16";
			// 
			// cbA16
			// 
			resources.ApplyResources(this.cbA16, "cbA16");
			this.cbA16.FormattingEnabled = true;
			this.cbA16.Items.AddRange(new object[] {
				resources.GetString("cbA16.Items"),
				resources.GetString("cbA16.Items1"),
				resources.GetString("cbA16.Items2"),
				resources.GetString("cbA16.Items3")});
			this.cbA16.Name = "cbA16";
			// 
			// lbA15
			// 
			resources.ApplyResources(this.lbA15, "lbA15");
			this.lbA15.Name = "lbA15";
			// 
			// cbA15
			// 
			resources.ApplyResources(this.cbA15, "cbA15");
			this.cbA15.FormattingEnabled = true;
			this.cbA15.Items.AddRange(new object[] {
				resources.GetString("cbA15.Items"),
				resources.GetString("cbA15.Items1"),
				resources.GetString("cbA15.Items2"),
				resources.GetString("cbA15.Items3")});
			this.cbA15.Name = "cbA15";
			// 
			// lbA14
			// 
			resources.ApplyResources(this.lbA14, "lbA14");
			this.lbA14.Name = "lbA14";
			// 
			// cbA14
			// 
			resources.ApplyResources(this.cbA14, "cbA14");
			this.cbA14.FormattingEnabled = true;
			this.cbA14.Items.AddRange(new object[] {
				resources.GetString("cbA14.Items"),
				resources.GetString("cbA14.Items1"),
				resources.GetString("cbA14.Items2"),
				resources.GetString("cbA14.Items3")});
			this.cbA14.Name = "cbA14";
			// 
			// lbA13
			// 
			resources.ApplyResources(this.lbA13, "lbA13");
			this.lbA13.Name = "lbA13";
			// 
			// cbA13
			// 
			resources.ApplyResources(this.cbA13, "cbA13");
			this.cbA13.FormattingEnabled = true;
			this.cbA13.Items.AddRange(new object[] {
				resources.GetString("cbA13.Items"),
				resources.GetString("cbA13.Items1"),
				resources.GetString("cbA13.Items2"),
				resources.GetString("cbA13.Items3")});
			this.cbA13.Name = "cbA13";
			// 
			// lbA12
			// 
			resources.ApplyResources(this.lbA12, "lbA12");
			this.lbA12.Name = "lbA12";
			// 
			// cbA12
			// 
			resources.ApplyResources(this.cbA12, "cbA12");
			this.cbA12.FormattingEnabled = true;
			this.cbA12.Items.AddRange(new object[] {
				resources.GetString("cbA12.Items"),
				resources.GetString("cbA12.Items1"),
				resources.GetString("cbA12.Items2"),
				resources.GetString("cbA12.Items3")});
			this.cbA12.Name = "cbA12";
			// 
			// lbA11
			// 
			resources.ApplyResources(this.lbA11, "lbA11");
			this.lbA11.Name = "lbA11";
			// 
			// cbA11
			// 
			resources.ApplyResources(this.cbA11, "cbA11");
			this.cbA11.FormattingEnabled = true;
			this.cbA11.Items.AddRange(new object[] {
				resources.GetString("cbA11.Items"),
				resources.GetString("cbA11.Items1"),
				resources.GetString("cbA11.Items2"),
				resources.GetString("cbA11.Items3")});
			this.cbA11.Name = "cbA11";
			// 
			// lbA10
			// 
			resources.ApplyResources(this.lbA10, "lbA10");
			this.lbA10.Name = "lbA10";
			// 
			// cbA10
			// 
			resources.ApplyResources(this.cbA10, "cbA10");
			this.cbA10.FormattingEnabled = true;
			this.cbA10.Items.AddRange(new object[] {
				resources.GetString("cbA10.Items"),
				resources.GetString("cbA10.Items1"),
				resources.GetString("cbA10.Items2"),
				resources.GetString("cbA10.Items3")});
			this.cbA10.Name = "cbA10";
			// 
			// lbA9
			// 
			resources.ApplyResources(this.lbA9, "lbA9");
			this.lbA9.Name = "lbA9";
			// 
			// cbA9
			// 
			resources.ApplyResources(this.cbA9, "cbA9");
			this.cbA9.FormattingEnabled = true;
			this.cbA9.Items.AddRange(new object[] {
				resources.GetString("cbA9.Items"),
				resources.GetString("cbA9.Items1"),
				resources.GetString("cbA9.Items2"),
				resources.GetString("cbA9.Items3")});
			this.cbA9.Name = "cbA9";
			// 
			// lbA8
			// 
			resources.ApplyResources(this.lbA8, "lbA8");
			this.lbA8.Name = "lbA8";
			// 
			// cbA8
			// 
			resources.ApplyResources(this.cbA8, "cbA8");
			this.cbA8.FormattingEnabled = true;
			this.cbA8.Items.AddRange(new object[] {
				resources.GetString("cbA8.Items"),
				resources.GetString("cbA8.Items1"),
				resources.GetString("cbA8.Items2"),
				resources.GetString("cbA8.Items3")});
			this.cbA8.Name = "cbA8";
			// 
			// lbA7
			// 
			resources.ApplyResources(this.lbA7, "lbA7");
			this.lbA7.Name = "lbA7";
			// 
			// cbA7
			// 
			resources.ApplyResources(this.cbA7, "cbA7");
			this.cbA7.FormattingEnabled = true;
			this.cbA7.Items.AddRange(new object[] {
				resources.GetString("cbA7.Items"),
				resources.GetString("cbA7.Items1"),
				resources.GetString("cbA7.Items2"),
				resources.GetString("cbA7.Items3")});
			this.cbA7.Name = "cbA7";
			// 
			// lbA6
			// 
			resources.ApplyResources(this.lbA6, "lbA6");
			this.lbA6.Name = "lbA6";
			// 
			// cbA6
			// 
			resources.ApplyResources(this.cbA6, "cbA6");
			this.cbA6.FormattingEnabled = true;
			this.cbA6.Items.AddRange(new object[] {
				resources.GetString("cbA6.Items"),
				resources.GetString("cbA6.Items1"),
				resources.GetString("cbA6.Items2"),
				resources.GetString("cbA6.Items3")});
			this.cbA6.Name = "cbA6";
			// 
			// lbA5
			// 
			resources.ApplyResources(this.lbA5, "lbA5");
			this.lbA5.Name = "lbA5";
			// 
			// cbA5
			// 
			resources.ApplyResources(this.cbA5, "cbA5");
			this.cbA5.FormattingEnabled = true;
			this.cbA5.Items.AddRange(new object[] {
				resources.GetString("cbA5.Items"),
				resources.GetString("cbA5.Items1"),
				resources.GetString("cbA5.Items2"),
				resources.GetString("cbA5.Items3")});
			this.cbA5.Name = "cbA5";
			// 
			// lbA4
			// 
			resources.ApplyResources(this.lbA4, "lbA4");
			this.lbA4.Name = "lbA4";
			// 
			// cbA4
			// 
			resources.ApplyResources(this.cbA4, "cbA4");
			this.cbA4.FormattingEnabled = true;
			this.cbA4.Items.AddRange(new object[] {
				resources.GetString("cbA4.Items"),
				resources.GetString("cbA4.Items1"),
				resources.GetString("cbA4.Items2"),
				resources.GetString("cbA4.Items3")});
			this.cbA4.Name = "cbA4";
			// 
			// lbA3
			// 
			resources.ApplyResources(this.lbA3, "lbA3");
			this.lbA3.Name = "lbA3";
			// 
			// cbA3
			// 
			resources.ApplyResources(this.cbA3, "cbA3");
			this.cbA3.FormattingEnabled = true;
			this.cbA3.Items.AddRange(new object[] {
				resources.GetString("cbA3.Items"),
				resources.GetString("cbA3.Items1"),
				resources.GetString("cbA3.Items2"),
				resources.GetString("cbA3.Items3")});
			this.cbA3.Name = "cbA3";
			// 
			// lbA2
			// 
			resources.ApplyResources(this.lbA2, "lbA2");
			this.lbA2.Name = "lbA2";
			// 
			// cbA2
			// 
			resources.ApplyResources(this.cbA2, "cbA2");
			this.cbA2.FormattingEnabled = true;
			this.cbA2.Items.AddRange(new object[] {
				resources.GetString("cbA2.Items"),
				resources.GetString("cbA2.Items1"),
				resources.GetString("cbA2.Items2"),
				resources.GetString("cbA2.Items3")});
			this.cbA2.Name = "cbA2";
			// 
			// lbA1
			// 
			resources.ApplyResources(this.lbA1, "lbA1");
			this.lbA1.Name = "lbA1";
			// 
			// cbA1
			// 
			resources.ApplyResources(this.cbA1, "cbA1");
			this.cbA1.FormattingEnabled = true;
			this.cbA1.Items.AddRange(new object[] {
				resources.GetString("cbA1.Items"),
				resources.GetString("cbA1.Items1"),
				resources.GetString("cbA1.Items2"),
				resources.GetString("cbA1.Items3")});
			this.cbA1.Name = "cbA1";
			// 
			// cultureManager
			// 
			this.cultureManager.ManagedControl = this;
			// 
			// gbOptions
			// 
			this.gbOptions.Controls.Add(this.cbExtendedOptions);
			this.gbOptions.Controls.Add(this.lbExtendedOptions);
			this.gbOptions.Controls.Add(this.cbStandBy);
			this.gbOptions.Controls.Add(this.lbStandBy);
			this.gbOptions.Controls.Add(this.cbLanSynchronization);
			this.gbOptions.Controls.Add(this.lbLanSynchronization);
			this.gbOptions.Controls.Add(this.cbInternalFanFeature);
			this.gbOptions.Controls.Add(this.lbInternalFanFeature);
			resources.ApplyResources(this.gbOptions, "gbOptions");
			this.gbOptions.Name = "gbOptions";
			this.gbOptions.TabStop = false;
			// 
			// cbExtendedOptions
			// 
			resources.ApplyResources(this.cbExtendedOptions, "cbExtendedOptions");
			this.cbExtendedOptions.FormattingEnabled = true;
			this.cbExtendedOptions.Items.AddRange(new object[] {
				resources.GetString("cbExtendedOptions.Items"),
				resources.GetString("cbExtendedOptions.Items1")});
			this.cbExtendedOptions.Name = "cbExtendedOptions";
			// 
			// lbExtendedOptions
			// 
			resources.ApplyResources(this.lbExtendedOptions, "lbExtendedOptions");
			this.lbExtendedOptions.Name = "lbExtendedOptions";
			// 
			// cbStandBy
			// 
			resources.ApplyResources(this.cbStandBy, "cbStandBy");
			this.cbStandBy.FormattingEnabled = true;
			this.cbStandBy.Items.AddRange(new object[] {
				resources.GetString("cbStandBy.Items"),
				resources.GetString("cbStandBy.Items1")});
			this.cbStandBy.Name = "cbStandBy";
			// 
			// lbStandBy
			// 
			resources.ApplyResources(this.lbStandBy, "lbStandBy");
			this.lbStandBy.Name = "lbStandBy";
			// 
			// cbLanSynchronization
			// 
			resources.ApplyResources(this.cbLanSynchronization, "cbLanSynchronization");
			this.cbLanSynchronization.FormattingEnabled = true;
			this.cbLanSynchronization.Items.AddRange(new object[] {
				resources.GetString("cbLanSynchronization.Items"),
				resources.GetString("cbLanSynchronization.Items1")});
			this.cbLanSynchronization.Name = "cbLanSynchronization";
			// 
			// lbLanSynchronization
			// 
			resources.ApplyResources(this.lbLanSynchronization, "lbLanSynchronization");
			this.lbLanSynchronization.Name = "lbLanSynchronization";
			// 
			// cbInternalFanFeature
			// 
			resources.ApplyResources(this.cbInternalFanFeature, "cbInternalFanFeature");
			this.cbInternalFanFeature.FormattingEnabled = true;
			this.cbInternalFanFeature.Items.AddRange(new object[] {
				resources.GetString("cbInternalFanFeature.Items"),
				resources.GetString("cbInternalFanFeature.Items1")});
			this.cbInternalFanFeature.Name = "cbInternalFanFeature";
			// 
			// lbInternalFanFeature
			// 
			resources.ApplyResources(this.lbInternalFanFeature, "lbInternalFanFeature");
			this.lbInternalFanFeature.Name = "lbInternalFanFeature";
			// 
			// btDefault
			// 
			resources.ApplyResources(this.btDefault, "btDefault");
			this.btDefault.Name = "btDefault";
			this.btDefault.UseVisualStyleBackColor = true;
			this.btDefault.Click += new System.EventHandler(this.btDefault_Click);
			// 
			// btWrite
			// 
			resources.ApplyResources(this.btWrite, "btWrite");
			this.btWrite.Name = "btWrite";
			this.btWrite.UseVisualStyleBackColor = true;
			this.btWrite.Click += new System.EventHandler(this.btWrite_Click);
			// 
			// AirComfortFrm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btWrite);
			this.Controls.Add(this.btDefault);
			this.Controls.Add(this.gbOptions);
			this.Controls.Add(this.gbSignallings);
			this.Controls.Add(this.gbRegulations);
			this.Controls.Add(this.gbConfiguration);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AirComfortFrm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AirComfortFrm_FormClosing);
			this.Load += new System.EventHandler(this.AirComfortFrm_Load);
			this.gbConfiguration.ResumeLayout(false);
			this.gbConfiguration.PerformLayout();
			this.pnRegulationMode.ResumeLayout(false);
			this.pnRegulationMode.PerformLayout();
			this.pnUnitDisplay.ResumeLayout(false);
			this.pnUnitDisplay.PerformLayout();
			this.gbRegulations.ResumeLayout(false);
			this.gbSignallings.ResumeLayout(false);
			this.gbSignallings.PerformLayout();
			this.gbOptions.ResumeLayout(false);
			this.gbOptions.PerformLayout();
			this.ResumeLayout(false);
		}
		
		private System.Windows.Forms.GroupBox gbConfiguration;
		private System.Windows.Forms.ComboBox cbAddress;
		private System.Windows.Forms.Label lbAddress;
		private System.Windows.Forms.Panel pnRegulationMode;
		private System.Windows.Forms.RadioButton rbRegulationModeFan;
		private System.Windows.Forms.Label lbRegulationMode;
		private System.Windows.Forms.RadioButton rbRegulationModeValve;
		private System.Windows.Forms.Panel pnUnitDisplay;
		private System.Windows.Forms.RadioButton rbUnitDisplayFahrenheit;
		private System.Windows.Forms.Label lbUnitDisplay;
		private System.Windows.Forms.RadioButton rbUnitDisplayCelsius;
		private System.Windows.Forms.GroupBox gbRegulations;
		private AnalogValue avH2;
		private AnalogValue avH1;
		private AnalogValue avSt;
		private System.Windows.Forms.GroupBox gbSignallings;
		private Infralution.Localization.CultureManager cultureManager;
		private System.Windows.Forms.Label lbA1;
		private System.Windows.Forms.ComboBox cbA1;
		private System.Windows.Forms.Label lbA4;
		private System.Windows.Forms.ComboBox cbA4;
		private System.Windows.Forms.Label lbA3;
		private System.Windows.Forms.ComboBox cbA3;
		private System.Windows.Forms.Label lbA2;
		private System.Windows.Forms.ComboBox cbA2;
		private System.Windows.Forms.Label lbA16;
		private System.Windows.Forms.ComboBox cbA16;
		private System.Windows.Forms.Label lbA15;
		private System.Windows.Forms.ComboBox cbA15;
		private System.Windows.Forms.Label lbA14;
		private System.Windows.Forms.ComboBox cbA14;
		private System.Windows.Forms.Label lbA13;
		private System.Windows.Forms.ComboBox cbA13;
		private System.Windows.Forms.Label lbA12;
		private System.Windows.Forms.ComboBox cbA12;
		private System.Windows.Forms.Label lbA11;
		private System.Windows.Forms.ComboBox cbA11;
		private System.Windows.Forms.Label lbA10;
		private System.Windows.Forms.ComboBox cbA10;
		private System.Windows.Forms.Label lbA9;
		private System.Windows.Forms.ComboBox cbA9;
		private System.Windows.Forms.Label lbA8;
		private System.Windows.Forms.ComboBox cbA8;
		private System.Windows.Forms.Label lbA7;
		private System.Windows.Forms.ComboBox cbA7;
		private System.Windows.Forms.Label lbA6;
		private System.Windows.Forms.ComboBox cbA6;
		private System.Windows.Forms.Label lbA5;
		private System.Windows.Forms.ComboBox cbA5;
		private System.Windows.Forms.Label lbA20;
		private System.Windows.Forms.ComboBox cbA20;
		private System.Windows.Forms.Label lbA19;
		private System.Windows.Forms.ComboBox cbA19;
		private System.Windows.Forms.Label lbA18;
		private System.Windows.Forms.ComboBox cbA18;
		private System.Windows.Forms.Label lbA17;
		private System.Windows.Forms.ComboBox cbA17;
		private System.Windows.Forms.GroupBox gbOptions;
		private System.Windows.Forms.ComboBox cbExtendedOptions;
		private System.Windows.Forms.Label lbExtendedOptions;
		private System.Windows.Forms.ComboBox cbStandBy;
		private System.Windows.Forms.Label lbStandBy;
		private System.Windows.Forms.ComboBox cbLanSynchronization;
		private System.Windows.Forms.Label lbLanSynchronization;
		private System.Windows.Forms.ComboBox cbInternalFanFeature;
		private System.Windows.Forms.Label lbInternalFanFeature;
		private System.Windows.Forms.Button btWrite;
		private System.Windows.Forms.Button btDefault;
	}
}
