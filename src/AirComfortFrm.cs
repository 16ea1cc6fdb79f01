/*
 * Lets the user edit one air-comfort device's parameters and send them back through the parent
 * form. The constructor keeps the passed info as the original, builds a second AirComfortInfo from
 * it for editing and listens for the original's update event. It then reads Settings keys to
 * decide which optional rows to show, stacking the visible ones into the designer's row positions.
 * Next it fills every combo with localized items and loads the values through
 * RefreshParameters(true). Later updates refresh only the fields that changed, while Write copies
 * the controls into the edited copy, hands its ordered parameters to the parent form and opens the
 * connection dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infralution.Localization;

namespace NorvoLix
{
	public partial class AirComfortFrm : Form
	{
		/// <summary>
		/// Every method that loops from A1 up to NumOf indexes this map, so each enSignaling value
		/// in that range needs an entry, or the indexer throws KeyNotFoundException.
		/// </summary>
		private Dictionary<DeviceInfo.enSignaling, ComboBox> _SignalligCbs = new Dictionary<DeviceInfo.enSignaling, ComboBox>();
		/// <summary>
		/// Set in AirComfortFrm_FormClosing so that OnUpdated stops touching the controls once
		/// closing has begun.
		/// </summary>
		private bool _Closing;
		/// <summary>
		/// _OriginalInfo is the object passed in and listened to; _CurrentInfo is the one the form
		/// edits and writes. RefreshParameters compares the two field by field to decide which
		/// controls to rewrite.
		/// </summary>
		private AirComfortInfo _OriginalInfo, _CurrentInfo;
		/// <summary>
		/// Each flag is true only when its Settings key holds exactly "1", and it decides whether
		/// the matching option row is shown.
		/// </summary>
		private bool _FANIExtEn_Enabled, _LANSynkExtEn, _StandbyEn, _ExtOptionsEn;
		private MainFormProxy _ParentForm;
		/// <summary>
		/// Position i in this list matches both the caption key suffix i and the item value i used
		/// for the extended options.
		/// </summary>
		private List<string> extendedOptionsKeys;
		
		/// <summary>
		/// info must not be null, because its update event is subscribed right away; parentForm is
		/// first used in AirComfortFrm_Load.
		/// </summary>
		public AirComfortFrm(AirComfortInfo info, MainFormProxy parentForm)
		{
			this._ParentForm = parentForm;
			// Must run before anything below touches a control.
			InitializeComponent();
			
			// Recupero dati salvati precedentemente
			Settings.Load();
			
			// Inizializzazione parametri
			this._OriginalInfo = info;
			this._CurrentInfo = new AirComfortInfo(this._OriginalInfo);
			// The same handler is removed in AirComfortFrm_FormClosing.
			this._OriginalInfo.OnUpDated += new DeviceInfo.UpDated(OnUpdated);
			
			// Reinizializzazione 
			ReinitComboBoxes();
			
			// Preparo una lista con la chiave di ogni opzione avanzata
			extendedOptionsKeys = new List<string>() {
				"AirComfort_Option_ExtendedOptions_0 Factory Default En",
				"AirComfort_Option_ExtendedOptions_1 Option 1 ECO En",
				"AirComfort_Option_ExtendedOptions_2 Option 2 En",
				"AirComfort_Option_ExtendedOptions_3 Option 3 En",
				"AirComfort_Option_ExtendedOptions_4 Option 4 En",
				"AirComfort_Option_ExtendedOptions_5 Option 5 En"
			};
			
			// Lista dei label con Y di posizione data dal designer
			List<int> _lstY = new List<int>() {
				this.lbInternalFanFeature.Top,
				this.lbLanSynchronization.Top,
				this.lbStandBy.Top,
				this.lbExtendedOptions.Top
			};
			// Index of the next free slot in _lstY, so enabled rows fill the slots from the top.
			// Example: with only LAN synchronization and extended options enabled, LAN takes the
			// fan-feature row's Top and extended options take the LAN row's Top.
			int _iLabel = 0;
			
			// Inizializzazione opzioni avanzate
			this.lbInternalFanFeature.Visible = this.cbInternalFanFeature.Visible = false;
			// All four rows start hidden and unselected, so a row whose key is not "1" stays
			// hidden.
			this.cbInternalFanFeature.SelectedIndex = -1;
			this.lbLanSynchronization.Visible = this.cbLanSynchronization.Visible = false;
			this.cbLanSynchronization.SelectedIndex = -1;
			this.lbStandBy.Visible = this.cbStandBy.Visible = false;
			this.cbStandBy.SelectedIndex = -1;
			this.lbExtendedOptions.Visible = this.cbExtendedOptions.Visible = false;
			this.cbExtendedOptions.SelectedIndex = -1;
			
			// Each option has its own try block, so a bad Settings value only clears that one
			// combo. Such a value makes Convert.ToInt32 throw FormatException, or makes
			// SelectedIndex throw ArgumentOutOfRangeException.
			try
			{
				// Opzioni Fanfeature
				this._FANIExtEn_Enabled = Settings.Get("AirComfort_Option_FANIExtEn", false) == "1";
				this.lbInternalFanFeature.Visible = (this._FANIExtEn_Enabled);
				this.cbInternalFanFeature.Visible = (this._FANIExtEn_Enabled);
				
				// Sistemazione layout
				if (this._FANIExtEn_Enabled) {
					// The slot counter moves on only for a visible row, so hidden rows keep no
					// space. It moves before the selection, which may throw.
					this.lbInternalFanFeature.Top = this.cbInternalFanFeature.Top = _lstY[_iLabel];
					_iLabel++;
				}
				// The stored text is parsed as an item position in the combo.
				string _FANIExtSela = Settings.Get("AirComfort_Option_FANIExtSel", false);
				if (String.IsNullOrEmpty(_FANIExtSela))
				{
					this.cbInternalFanFeature.SelectedIndex = -1;
				}
				else
				{
					this.cbInternalFanFeature.SelectedIndex = Convert.ToInt32(_FANIExtSela);
				}
			}
			catch
			{
				this.cbInternalFanFeature.SelectedIndex = -1;
			}
			
			try
			{
				// Opzioni LAN Synchronization
				this._LANSynkExtEn = Settings.Get("AirComfort_Option_LANSynkExtEn", false) == "1";
				this.lbLanSynchronization.Visible = (this._LANSynkExtEn);
				this.cbLanSynchronization.Visible = (this._LANSynkExtEn);
				
				if (this._LANSynkExtEn) {
					// Sistemazione layout
					this.lbLanSynchronization.Top = this.cbLanSynchronization.Top = _lstY[_iLabel];
					_iLabel++;
					
					string _LanSyncExt_Option_0 = Settings.Get("AirComfort_Option_LanSyncExt_Option_0", false);
					string _LanSyncExt_Option_0_val = Settings.Get("AirComfort_Option_LanSyncExt_Option_0_Val", false);
					
					// The && chain parses only non-empty texts. The extra item is added only when
					// both keys are set and the first parses to a non-zero number; the second key
					// gives the item's value.
					if (!String.IsNullOrEmpty(_LanSyncExt_Option_0) && !String.IsNullOrEmpty(_LanSyncExt_Option_0_val) && Convert.ToInt32(_LanSyncExt_Option_0) != 0)
					{
						_LanSyncExt_Option_0 = LocalizedStrings.Get("LanSynchronization.EnabledWithoutAlarm");
						this.cbLanSynchronization.Items.Add(
							new ComboboxItem(_LanSyncExt_Option_0, Convert.ToInt32(_LanSyncExt_Option_0_val))
						);
					}
					
					string _LANSynkExtSel = Settings.Get("AirComfort_Option_LANSynkExtSel", false);
					if (String.IsNullOrEmpty(_LANSynkExtSel))
					{
						this.cbLanSynchronization.SelectedIndex = -1;
					}
					else
					{
						this.cbLanSynchronization.SelectedIndex = Convert.ToInt32(_LANSynkExtSel);
					}
				}
			}
			catch
			{
				this.cbLanSynchronization.SelectedIndex = -1;
			}
			
			try
			{
				// Opzioni Standby
				this._StandbyEn = Settings.Get("AirComfort_Option_StandbyEn", false) == "1";
				this.lbStandBy.Visible = (this._StandbyEn);
				this.cbStandBy.Visible = (this._StandbyEn);
				// Unlike the other rows, this row takes its layout slot only after the selection
				// succeeds. A value that throws leaves the row at its designer position, and the
				// slot goes to the next visible row.
				string _Standbysel = Settings.Get("AirComfort_Option_StandbySel", false);
				if (String.IsNullOrEmpty(_Standbysel))
				{
					this.cbStandBy.SelectedIndex = -1;
				}
				else
				{
					this.cbStandBy.SelectedIndex = Convert.ToInt32(_Standbysel);
				}
				
				// Sistemazione layout
				if (this._StandbyEn) {
					this.lbStandBy.Top = this.cbStandBy.Top = _lstY[_iLabel];
					_iLabel++;
				}
			}
			catch
			{
				this.cbStandBy.SelectedIndex = -1;
			}
			
			try
			{
				// Opzioni EXTENDED OPTIONS
				this._ExtOptionsEn = Settings.Get("AirComfort_Option_ExtOptionsEn", false) == "1";
				this.lbExtendedOptions.Visible = (this._ExtOptionsEn);
				this.cbExtendedOptions.Visible = (this._ExtOptionsEn);
				
				if (this._ExtOptionsEn) {
					// Sistemazione layout
					this.lbExtendedOptions.Top = this.cbExtendedOptions.Top = _lstY[_iLabel];
					_iLabel++;
					
					bool _firstTime = true;
					// Only keys that parse to non-zero become items, each valued with its own
					// index. Example: with keys 1 and 4 set to "1", the list holds values 1 and 4
					// at positions 0 and 1. The existing items are cleared only when at least one
					// key is enabled.
					for (int i = 0; i < 6; i++) {
						string _Option = Settings.Get(this.extendedOptionsKeys[i], false);
						if (!String.IsNullOrEmpty(_Option) && Convert.ToInt32(_Option) != 0)
						{
							if (_firstTime) {
								_firstTime = false;
								this.cbExtendedOptions.Items.Clear();
							}
							
							_Option = LocalizedStrings.Get("AirExtendedOptionsCap_Item" + i.ToString());
							this.cbExtendedOptions.Items.Add(
								new ComboboxItem(_Option, Convert.ToInt32(i))
							);
						}
					}
					
					string _ExtOptionsSel = Settings.Get("AirComfort_Option_ExtOptionsSel", false);
					if (String.IsNullOrEmpty(_ExtOptionsSel))
					{
						this.cbExtendedOptions.SelectedIndex = -1;
					}
					else
					{
						// The stored number indexes this filtered list, not the option number.
						this.cbExtendedOptions.SelectedIndex = Convert.ToInt32(_ExtOptionsSel);
					}
				}
			}
			catch
			{
				this.cbExtendedOptions.SelectedIndex = -1;
			}
			
			
			// Seleziono un F#
			this.cbAddress.SelectedIndex = 0;
			
			// Costruisco un dizionario tra il comboBox ed il rispettivo segnale associato
			this._SignalligCbs.Add(DeviceInfo.enSignaling.A1, this.cbA1);
			// A1 to A20 each get their own combo, matching the designer's twenty signal rows.
			this._SignalligCbs.Add(DeviceInfo.enSignaling.A2, this.cbA2);
			this._SignalligCbs.Add(DeviceInfo.enSignaling.A3, this.cbA3);
			this._SignalligCbs.Add(DeviceInfo.enSignaling.A4, this.cbA4);
			this._SignalligCbs.Add(DeviceInfo.enSignaling.A5, this.cbA5);
			this._SignalligCbs.Add(DeviceInfo.enSignaling.A6, this.cbA6);
			this._SignalligCbs.Add(DeviceInfo.enSignaling.A7, this.cbA7);
			this._SignalligCbs.Add(DeviceInfo.enSignaling.A8, this.cbA8);
			this._SignalligCbs.Add(DeviceInfo.enSignaling.A9, this.cbA9);
			this._SignalligCbs.Add(DeviceInfo.enSignaling.A10, this.cbA10);
			this._SignalligCbs.Add(DeviceInfo.enSignaling.A11, this.cbA11);
			this._SignalligCbs.Add(DeviceInfo.enSignaling.A12, this.cbA12);
			this._SignalligCbs.Add(DeviceInfo.enSignaling.A13, this.cbA13);
			this._SignalligCbs.Add(DeviceInfo.enSignaling.A14, this.cbA14);
			this._SignalligCbs.Add(DeviceInfo.enSignaling.A15, this.cbA15);
			this._SignalligCbs.Add(DeviceInfo.enSignaling.A16, this.cbA16);
			this._SignalligCbs.Add(DeviceInfo.enSignaling.A17, this.cbA17);
			this._SignalligCbs.Add(DeviceInfo.enSignaling.A18, this.cbA18);
			this._SignalligCbs.Add(DeviceInfo.enSignaling.A19, this.cbA19);
			this._SignalligCbs.Add(DeviceInfo.enSignaling.A20, this.cbA20);
			
			// Linguaggio
			this.ChangeLanguage();
			
			// Popolo la maschera con i dati ottenuti dalla classe contenitore
			this.RefreshParameters(true);
			
			// Anlaog values
			this.avSt.Description = LocalizedStrings.Get("AirStDescription");
			// The designer leaves IgnoreEdit true, and it is cleared only after RefreshParameters
			// has put the initial values in place.
			this.avH1.Description = LocalizedStrings.Get("AirH1Description");
			this.avH2.Description = LocalizedStrings.Get("AirH2Description");
			this.avSt.IgnoreEdit = this.avH1.IgnoreEdit = this.avH2.IgnoreEdit = false;
			
			// Rimuovo l'ultima voce dei segnali se il codice di sistema non è abilitato
			string _disableSystemCode = Settings.Get("AirComfort_Option_DisableSystemCode", false);
			// When the key is missing or 0, every signal combo drops its last mode. This works
			// only because ChangeLanguage has already filled all the combos, and each must hold at
			// least one item, or RemoveAt(-1) throws.
			if (String.IsNullOrEmpty(_disableSystemCode) || Convert.ToInt32(_disableSystemCode) == 0) {
				foreach (var item in this._SignalligCbs) {
					item.Value.Items.RemoveAt(item.Value.Items.Count - 1);
				}
			}
		}
		
		// Metodo di reinizializzazione
		private void ReinitComboBoxes()
		{
			// Runs before any option combo is filled. Afterwards the code expects
			// cbLanSynchronization to hold at least two ComboboxItem entries, and gives the second
			// one the value 14, the same value ChangeLanguage_LanSynchronization gives Disabled.
			Utilities.ReinitComboBox(this.cbInternalFanFeature);
			Utilities.ReinitComboBox(this.cbLanSynchronization);
			Utilities.ReinitComboBox(this.cbStandBy);
			Utilities.ReinitComboBox(this.cbExtendedOptions);
			
			((ComboboxItem)this.cbLanSynchronization.Items[1]).Value = 14;
		}
		
		// Metodo di modifica delle lingue visualizzate in maschera
		private void ChangeLanguage()
		{
			// The loop stops before NumOf, and every value it reaches must be a key of
			// _SignalligCbs.
			for (DeviceInfo.enSignaling i = DeviceInfo.enSignaling.A1; i < DeviceInfo.enSignaling.NumOf; i++)
			{
				// Disabled signal combos are not refilled and keep whatever items they already
				// have.
				if (this._SignalligCbs[i].Enabled)
				{
					this.ChangeLanguage_Signaling(this._SignalligCbs[i]);
				}
			}
			
			// The four option combos are always refilled, visible or not, so RefreshParameters can
			// select in them.
			this.ChangeLanguage_InternalFanFeature();
			this.ChangeLanguage_LanSynchronization();
			this.ChangeLanguage_StandBy();
			this.ChangeLanguage_ExtendedOptions();
		}
		
		/// <summary>
		/// RefreshParameters and GetCurrentParametersValues treat an item's position as the integer
		/// value of its mode, so the items must keep the enum's order, one per value.
		/// </summary>
		private void ChangeLanguage_Signaling(ComboBox cb)
		{
			cb.Items.Clear();
			for (DeviceInfo.enSignalingMode i = DeviceInfo.enSignalingMode.DisplayOnly; i < DeviceInfo.enSignalingMode.NumOf; i++)
			{
				// When a mode has no localized caption, its enum name is shown instead.
				string _str = LocalizedStrings.Get("SignalingMode." + i.ToString());
				if (String.IsNullOrEmpty(_str)) {
					_str = i.ToString();
				}
				
				cb.Items.Add(_str);
			}
		}
		
		private void ChangeLanguage_InternalFanFeature()
		{
			this.cbInternalFanFeature.Items.Clear();
			// Each item carries its enum value next to its caption.
			for (DeviceInfo.enInternalFanFeature i = DeviceInfo.enInternalFanFeature.Standard; i < DeviceInfo.enInternalFanFeature.NumOf; i++)
			{
				string _str = LocalizedStrings.Get("InternalFanFeature." + i.ToString());
				if (String.IsNullOrEmpty(_str)) {
					_str = i.ToString();
				}
				
				this.cbInternalFanFeature.Items.Add(
					new ComboboxItem(_str, (int)i)
				);
			}
		}
		
		private void ChangeLanguage_LanSynchronization()
		{
			this.cbLanSynchronization.Items.Clear();
			for (DeviceInfo.enLanSynchronization i = DeviceInfo.enLanSynchronization.Enabled; i < DeviceInfo.enLanSynchronization.NumOf; i++)
			{
				string _str = LocalizedStrings.Get("LanSynchronization." + i.ToString());
				if (String.IsNullOrEmpty(_str)) {
					_str = i.ToString();
				}
				
				// "Disabled" is bits 1-3 of the options word, as ReinitComboBoxes gives it.
				this.cbLanSynchronization.Items.Add(
					new ComboboxItem(_str, i == DeviceInfo.enLanSynchronization.Disabled ? 14 : (int)i)
				);
			}
			
			// Sistemazione voce dal file esterno
			string _LanSyncExt_Option_0 = Settings.Get("AirComfort_Option_LanSyncExt_Option_0", false);
			string _LanSyncExt_Option_0_val = Settings.Get("AirComfort_Option_LanSyncExt_Option_0_Val", false);
			
			// The same rule as in the constructor. Because this method clears the list first, only
			// one copy of the extra entry remains after the constructor's own Add.
			if (!String.IsNullOrEmpty(_LanSyncExt_Option_0) && !String.IsNullOrEmpty(_LanSyncExt_Option_0_val) && Convert.ToInt32(_LanSyncExt_Option_0) != 0)
			{
				_LanSyncExt_Option_0 = LocalizedStrings.Get("LanSynchronization.EnabledWithoutAlarm");
				this.cbLanSynchronization.Items.Add(
					new ComboboxItem(_LanSyncExt_Option_0, Convert.ToInt32(_LanSyncExt_Option_0_val))
				);
			}
		}
		
		private void ChangeLanguage_StandBy()
		{
			this.cbStandBy.Items.Clear();
			for (DeviceInfo.enStandBy i = DeviceInfo.enStandBy.Disabled; i < DeviceInfo.enStandBy.NumOf; i++)
			{
				string _str = LocalizedStrings.Get("StandBy." + i.ToString());
				if (String.IsNullOrEmpty(_str)) {
					_str = i.ToString();
				}
				
				this.cbStandBy.Items.Add(
					new ComboboxItem(_str, (int)i)
				);
			}
		}
		
		private void ChangeLanguage_ExtendedOptions()
		{
			this.cbExtendedOptions.Items.Clear();
			// This starts from an empty list, so with no option key enabled the combo ends up with
			// no items.
			for (int i = 0; i < 6; i++) {
				string _Option = Settings.Get(this.extendedOptionsKeys[i], false);
				if (!String.IsNullOrEmpty(_Option) && Convert.ToInt32(_Option) != 0)
				{
					_Option = LocalizedStrings.Get("AirExtendedOptionsCap_Item" + i.ToString());
					this.cbExtendedOptions.Items.Add(
						new ComboboxItem(_Option, Convert.ToInt32(i))
					);
				}
			}
		}
		
		
		
		// Eventi sui controlli...
		private void rbUnitDisplayCelsius_CheckedChanged(object sender, EventArgs e)
		{
			// One handler covers both units: checking Fahrenheit unchecks Celsius, which also
			// raises this event.
			this.avSt.IsCelsius = this.avH1.IsCelsius = this.avH2.IsCelsius = this.rbUnitDisplayCelsius.Checked;
		}
		
		private void AirComfortFrm_Load(object sender, EventArgs e)
		{
			// Ripristino posizione e dimensione
			Configuration.BoundBox _info = Configuration.GetAirComfortRect();
			// A null result means no saved bounds, so the designer's position and size stay.
			if (_info != null)
			{
				this.Location = new Point(_info.pos.X, _info.pos.Y);
				this.Size = new Size(_info.dim.Width, _info.dim.Height);
			}
			
			// Informo la main form che la finestra secondaria si è aperta
			this._ParentForm.MenusWhenParametersFormIs(true);
		}
		
		private void AirComfortFrm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Set before unsubscribing, so an update already on its way finds the flag and
			// returns.
			this._Closing = true;
			// Removing through a new delegate works because delegates compare equal by target and
			// method.
			this._OriginalInfo.OnUpDated -= new DeviceInfo.UpDated(OnUpdated);
			Configuration.SetAirComfortRect(this.Location, this.Size);
			// This also saves the selection keys that GetCurrentParametersValues writes on each
			// Write.
			Settings.Save();
			
			// Informo la main form che la finestra secondaria si è chiusa
			this._ParentForm.MenusWhenParametersFormIs(false);
		}
		
		private void btDefault_Click(object sender, EventArgs e)
		{
			// MessageBoxDefaultButton.Button2 makes "No" the default answer.
			if (MessageBox.Show(LocalizedStrings.Get("Parameters_Default_Msg1") + "\r\n" + LocalizedStrings.Get("Parameters_Default_Msg2"), LocalizedStrings.Get("Parameters_Default_Caption"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				// The original is reset, then a forced refresh copies every field into the edited
				// copy and into the controls.
				this._OriginalInfo.Default();
				
				// Risicronizzo i propri parametri
				RefreshParameters(true);
			}
			
			return;
		}
		
		private void btWrite_Click(object sender, EventArgs e)
		{
			// The parameters are read and handed to the parent before the modal connection dialog
			// opens, and the buttons stay disabled until that dialog closes.
			if (MessageBox.Show(LocalizedStrings.Get("Parameters_Write_Msg1") + "\r\n" + LocalizedStrings.Get("Parameters_Write_Msg2"), LocalizedStrings.Get("Parameters_Write_Caption"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				this.btDefault.Enabled = this.btWrite.Enabled = false;
				
				// Aggiorno i parametri correnti
				this.GetCurrentParametersValues();
				
				// Switch di connessione
				this._ParentForm.RequestUpdateParameters(this._CurrentInfo.OrderedParameters);
				
				// Disabilito i pulsanti
				this.btDefault.Enabled = this.btWrite.Enabled = false;
				
				// Apro la finestra di connessione
				ConnectFrm frm = new ConnectFrm(Configuration.GetCurrentPort(), false, false, true, null);
				// ShowDialog blocks until the connection form closes. A form shown modally is not
				// disposed on close, hence the explicit Dispose.
				frm.ShowDialog();
				frm.Dispose();
				
				// Riabilito i pulsanti
				this.btDefault.Enabled = this.btWrite.Enabled = true;
			}
			
			return;
		}
		
		// Al termine dell'aggiornamento provvedo ad aggiornare i dati in maschera
		private void OnUpdated(object sender, EventArgs arg)
		{
			if (this._Closing == true)
			{
				return;
			}
			
			// The update may arrive on another thread. Invoke runs this method again on the
			// control's thread, where InvokeRequired is false, and it waits until the refresh has
			// finished.
			if (this.rbUnitDisplayCelsius.InvokeRequired) {
				this.rbUnitDisplayCelsius.Invoke((MethodInvoker) delegate {
					this.OnUpdated(sender, arg);
				});
			}
			else {
				this.RefreshParameters(false);
			}
		}
		
		// Metodo di rinizializzazione dei programmi
		private void RefreshParameters(bool force)
		{
			// With force false, only the fields where the original differs from the edited copy
			// are rewritten. Example: if only H1 changes on the device from 5 to 6, only avH1 is
			// set and unsent edits in other controls stay. Each branch updates the copy and the
			// control in one statement.
			if (this._CurrentInfo.MsAddress != this._OriginalInfo.MsAddress || force)
			{
				// The address is used directly as the combo position. GetCurrentParametersValues
				// converts the item text back, so the item at position n must read n.
				this.cbAddress.SelectedIndex = this._CurrentInfo.MsAddress = this._OriginalInfo.MsAddress;
			}
			
			for (DeviceInfo.enSignaling i = DeviceInfo.enSignaling.A1; i < DeviceInfo.enSignaling.NumOf; i++)
			{
				if (this._CurrentInfo[i] != this._OriginalInfo[i] || force)
				{
					this._CurrentInfo[i] = this._OriginalInfo[i];
					// Signals the device does not use are left blank.
					if (this._SignalligCbs[i].Enabled) {
						// A mode the combo does not list is shown empty.
						this._SignalligCbs[i].SelectedIndex = (int)this._CurrentInfo[i] < this._SignalligCbs[i].Items.Count ? (int)this._CurrentInfo[i] : -1;
					}else {
						this._SignalligCbs[i].SelectedIndex = -1; // Itero su tutti i segnali e non modifico quelli inutilizzati dalla macchina
					}
				}
			}
			
			if (this._CurrentInfo.ST != this._OriginalInfo.ST || force)
			{
				this.avSt.Value = this._CurrentInfo.ST = this._OriginalInfo.ST;
			}
			
			if (this._CurrentInfo.H1 != this._OriginalInfo.H1 || force)
			{
				this.avH1.Value = this._CurrentInfo.H1 = this._OriginalInfo.H1;
			}
			
			if (this._CurrentInfo.H2 != this._OriginalInfo.H2 || force)
			{
				this.avH2.Value = this._CurrentInfo.H2 = this._OriginalInfo.H2;
			}
			
			if (this._CurrentInfo.InternalFanFeature != this._OriginalInfo.InternalFanFeature || force)
			{
				// The assignment inside the call updates the edited copy first. The helper's
				// result then becomes the selected position.
				this.cbInternalFanFeature.SelectedIndex = Utilities.SelectCurrentItemCombobox(this.cbInternalFanFeature, this._CurrentInfo.InternalFanFeature = this._OriginalInfo.InternalFanFeature);
			}
			
			if (this._CurrentInfo.LanSynchronization != this._OriginalInfo.LanSynchronization || force)
			{
				this.cbLanSynchronization.SelectedIndex = Utilities.SelectCurrentItemCombobox(this.cbLanSynchronization, this._CurrentInfo.LanSynchronization = this._OriginalInfo.LanSynchronization);
			}
			
			if (this._CurrentInfo.StandBy != this._OriginalInfo.StandBy || force)
			{
				this.cbStandBy.SelectedIndex = Utilities.SelectCurrentItemCombobox(this.cbStandBy, this._CurrentInfo.StandBy = this._OriginalInfo.StandBy);
			}
			
			if (this._CurrentInfo.ExtendedOptions != this._OriginalInfo.ExtendedOptions || force)
			{
				this.cbExtendedOptions.SelectedIndex = Utilities.SelectCurrentItemCombobox(this.cbExtendedOptions, this._CurrentInfo.ExtendedOptions = this._OriginalInfo.ExtendedOptions);
			}
			
			if (this._CurrentInfo.RegulationMode != this._OriginalInfo.RegulationMode || force)
			{
				// Exactly one of the two radio buttons ends up checked.
				this.rbRegulationModeValve.Checked = (this._CurrentInfo.RegulationMode = this._OriginalInfo.RegulationMode) == AirComfortInfo.enRegulationMode.Valve;
				this.rbRegulationModeFan.Checked = !this.rbRegulationModeValve.Checked;
			}
			
			// The unit is always set from the shared DeviceInfo.IsCelsius, even when force is
			// false. When this changes the check, rbUnitDisplayCelsius_CheckedChanged updates the
			// analog controls' unit.
			this.rbUnitDisplayCelsius.Checked = DeviceInfo.IsCelsius;
			this.rbUnitDisplayFahrenheit.Checked = !DeviceInfo.IsCelsius;
		}
		
		
		// Refresh dei parametri correnti per successiva scrittura
		private void GetCurrentParametersValues()
		{
			// Aggiornamento dell'unità di misura (colonna sulla sx, rbVisCelsius)
			this._CurrentInfo.SaveMeasureUnit(this.rbUnitDisplayCelsius.Checked);
			
			// A combo with nothing selected leaves the matching value in the edited copy
			// unchanged.
			if (this.cbAddress.SelectedIndex != -1)
			{
				this._CurrentInfo.MsAddress = Convert.ToInt32(this.cbAddress.Items[this.cbAddress.SelectedIndex]);
			}
			
			for (DeviceInfo.enSignaling i = DeviceInfo.enSignaling.A1; i < DeviceInfo.enSignaling.NumOf; i++)
			{
				// Disabled or blank signal combos keep the value from the last refresh.
				if (this._SignalligCbs[i].Enabled && this._SignalligCbs[i].SelectedIndex != -1)
				{
					this._CurrentInfo[i] = (DeviceInfo.enSignalingMode)this._SignalligCbs[i].SelectedIndex;
				}
			}
			
			this._CurrentInfo.ST = this.avSt.Value;
			this._CurrentInfo.H1 = this.avH1.Value;
			this._CurrentInfo.H2 = this.avH2.Value;
			
			// Each chosen option is also stored in Settings, which is written to disk in
			// AirComfortFrm_FormClosing.
			if (this.cbInternalFanFeature.SelectedIndex != -1) {
				this._CurrentInfo.InternalFanFeature = Utilities.GetCurrentItemCombobox(this.cbInternalFanFeature);
				Settings.Set("AirComfort_Option_FANIExtSel", this._CurrentInfo.InternalFanFeature.ToString());
			}
			
			if (this.cbLanSynchronization.SelectedIndex != -1) {
				this._CurrentInfo.LanSynchronization = Utilities.GetCurrentItemCombobox(this.cbLanSynchronization);
				Settings.Set("AirComfort_Option_LANSynkExtSel", this._CurrentInfo.LanSynchronization.ToString());
			}
			
			if (this.cbStandBy.SelectedIndex != -1) {
				this._CurrentInfo.StandBy = Utilities.GetCurrentItemCombobox(this.cbStandBy);
				Settings.Set("AirComfort_Option_StandbySel", this._CurrentInfo.StandBy.ToString());
			}
			
			if (this.cbExtendedOptions.SelectedIndex != -1) {
				this._CurrentInfo.ExtendedOptions = Utilities.GetCurrentItemCombobox(this.cbExtendedOptions);
				Settings.Set("AirComfort_Option_ExtOptionsSel", this._CurrentInfo.ExtendedOptions.ToString());
			}
			
			// Fan is chosen whenever Valve is not checked.
			if (this.rbRegulationModeValve.Checked)
			{
				this._CurrentInfo.RegulationMode = AirComfortInfo.enRegulationMode.Valve;
			}
			else
			{
				this._CurrentInfo.RegulationMode = AirComfortInfo.enRegulationMode.Fan;
			}
			
			// Aggiorno l'unità di misura per tutta l'applicazione
			DeviceInfo.IsCelsius = this.rbUnitDisplayCelsius.Checked;
		}
	}
}
