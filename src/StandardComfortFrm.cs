/*
 * Edits the parameters held in a StandardComfortInfo. The caller's object is kept as the
 * device-side original, and a copy built from it is the one the form edits. The constructor builds
 * the option lists from Settings and shows only the option rows whose enable flag is "1", packing
 * them upward. It then fills the signalling map, localizes the lists and forces a first
 * RefreshParameters. RefreshParameters moves values from the original into the copy and the
 * controls, while GetCurrentParametersValues moves control values into the copy and Settings
 * before Write hands the copy's OrderedParameters to the parent form. Device updates arrive
 * through OnUpDated, which the form subscribes to on construction and drops on closing.
 */
namespace NorvoLix
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Two item styles live side by side here. The signalling combos hold plain strings whose index
    /// equals the enSignalingMode value. The option combos hold ComboboxItem entries that Utilities
    /// matches by value. Keep the two styles apart when adding rows.
    /// </summary>
    public class StandardComfortFrm : Form
    {
        //-------------------------------

        private bool _Closing = false;

        /// <summary>
        /// The caller's object, never replaced. Default() is run on it, and its OnUpDated event
        /// drives the unforced refreshes.
        /// </summary>
        private StandardComfortInfo _OriginalInfo;
        /// <summary>
        /// Working copy built from _OriginalInfo. It takes control values only in
        /// GetCurrentParametersValues, so between writes it mirrors the last values pushed to the
        /// screen, and that is what RefreshParameters compares the original against.
        /// </summary>
        private StandardComfortInfo _CurrentInfo;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnUnitDisplay;
        private System.Windows.Forms.RadioButton rbUnitDisplayFahrenheit;
        private System.Windows.Forms.Label lbUnitDisplay;
        private System.Windows.Forms.RadioButton rbUnitDisplayCelsius;
        private System.Windows.Forms.Label lbAddress;
        private System.Windows.Forms.ComboBox cbAddress;
        private System.Windows.Forms.GroupBox gbConfiguration;
        private System.Windows.Forms.GroupBox gbRegulations;
        /// <summary>
        /// The designer sets the ranges: St 20 to 68, H1 2 to 10, H2 3 to 15, Fi 10 to 99. St and
        /// Fi are absolute values, while H1 and H2 have IsAbsolute set to false.
        /// </summary>
        private AnalogValue avH2;
        private AnalogValue avH1;
        private AnalogValue avSt;
        private System.Windows.Forms.GroupBox gbSignallings;
        private Infralution.Localization.CultureManager cultureManager;
        private System.Windows.Forms.Label lbA1;
        /// <summary>
        /// The twenty combos cbA1 to cbA20 are reached through _SignalligCbs by their enSignaling
        /// key rather than by field name.
        /// </summary>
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
        /// <summary>
        /// Both buttons are disabled while a write runs and are enabled again once the ConnectFrm
        /// dialog returns.
        /// </summary>
        private System.Windows.Forms.Button btWrite;
        private System.Windows.Forms.Button btDefault;
        
        private System.Windows.Forms.ComboBox cbPasswordOffset;
        private System.Windows.Forms.Label lbPasswordOffset;
        private System.Windows.Forms.ComboBox cbAlarmRelay;
        private System.Windows.Forms.Label lbAlarmReley;
        private AnalogValue avFi;
        //-------------------------------

        private bool _FANIExtEn_Enabled;
        /// <summary>
        /// Each flag is true only when its StandardComfort_Option_...En setting is exactly "1". It
        /// decides whether the matching label and combo are shown and whether they take a packed
        /// row. The flags are set once, in the constructor.
        /// </summary>
        private bool _LANSynkExtEn;
        private bool _StandbyEn;
        private bool _ExtOptionsEn;
        private bool _AlarmReley;
        private bool _PasswordOffset;

        /// <summary>
        /// Maps each enSignaling value from A1 up to, but not including, NumOf to its combo. It is
        /// filled once in the constructor; adding the same key twice would throw ArgumentException.
        /// </summary>
        private Dictionary<DeviceInfo.enSignaling, ComboBox> _SignalligCbs = new Dictionary<DeviceInfo.enSignaling, ComboBox>();

        //-------------------------------

        private MainFormProxy _ParentForm;

        /// <summary>
        /// Settings keys for the extended options, in option order. The list index i serves as both
        /// the caption suffix ExtendedOptionsCap_Item{i} and the ComboboxItem value. Both loops
        /// read indexes 0 to 12, so the list needs at least thirteen entries.
        /// </summary>
        private List<string> extendedOptionsKeys;

        //-------------------------------

        public StandardComfortFrm(StandardComfortInfo info, MainFormProxy parentForm)
        {
            // Kept for Load, FormClosing and Write, which call back into the main form.
            this._ParentForm = parentForm;

            // InitializeComponent must run before anything touches the controls, and Settings.Load
            // must run before any Settings.Get below.
            this.InitializeComponent();
            Settings.Load();

            this._OriginalInfo = info;
            // From the subscription on the next line onward, device updates reach OnUpdated.
            this._CurrentInfo = new StandardComfortInfo(this._OriginalInfo);
            _OriginalInfo.OnUpDated += new DeviceInfo.UpDated(this.OnUpdated);
            
            // Must come before ChangeLanguage, since it rewrites the LAN list's item 1 in place.
            this.ReinitComboBoxes();

            extendedOptionsKeys = new List<string>() {
                "StandardComfort_Option_ExtendedOptions_0 Factory Default En",
                "StandardComfort_Option_ExtendedOptions_1 Option 1 ECO En",
                "StandardComfort_Option_ExtendedOptions_2 Option 2 GAS En",
                "StandardComfort_Option_ExtendedOptions_3 Option 3 NEC En",
                "StandardComfort_Option_ExtendedOptions_4 Option 4 CS En",
                "StandardComfort_Option_ExtendedOptions_5 Option 5 Emerson En",
                "StandardComfort_Option_ExtendedOptions_6 Option 6 Huawei En",
                "StandardComfort_Option_ExtendedOptions_7 Option 7 Thales En",
                "StandardComfort_Option_ExtendedOptions_8 Option 8 St. min. 18°C En",
                "StandardComfort_Option_ExtendedOptions_9 Option 9 St. min. 22°C En",
                "StandardComfort_Option_ExtendedOptions_10 Option 10 NYCT Cisko En",
                "StandardComfort_Option_ExtendedOptions_11 Option 11 NYCT PICIS En",
                "StandardComfort_Option_ExtendedOptions_12 Option 12 SSR Hotgas En",
            };
                
            // Captures the designer's Top of each option row, in display order, before any row
            // moves. Visible rows then take these slots in turn, so hidden rows leave no gaps. For
            // example, with only Standby and Alarm relay enabled, Standby moves to the fan row's
            // Top (slot 0) and Alarm relay to the LAN row's Top (slot 1).
            List<int> topLevels = new List<int>() {
                    this.lbInternalFanFeature.Top,
                    this.lbLanSynchronization.Top,
                    this.lbStandBy.Top,
                    this.lbExtendedOptions.Top,
                    this.lbAlarmReley.Top,
                    this.lbPasswordOffset.Top
            };
            // Next free slot in topLevels. There are six rows at most, matching the six entries.
            int levelCount = 0;

            // Every row starts hidden with no selection, and each block below shows its row only
            // when its flag is set.
            this.lbInternalFanFeature.Visible = this.cbInternalFanFeature.Visible = false;
            this.cbInternalFanFeature.SelectedIndex = -1;
            this.lbLanSynchronization.Visible = this.cbLanSynchronization.Visible = false;
            this.cbLanSynchronization.SelectedIndex  = -1;
            this.lbStandBy.Visible = this.cbStandBy.Visible = false;
            this.cbStandBy.SelectedIndex = -1;
            this.lbExtendedOptions.Visible = this.cbExtendedOptions.Visible = false;
            this.cbExtendedOptions.SelectedIndex = -1;
            this.lbAlarmReley.Visible = this.cbAlarmRelay.Visible = false;
            this.cbAlarmRelay.SelectedIndex = -1;
            this.lbPasswordOffset.Visible = this.cbPasswordOffset.Visible = false;
            this.cbPasswordOffset.SelectedIndex = -1;
            {
                //Fan fixed/variable
                try
                {
                    // Convert.ToInt32 on a non-numeric stored value throws FormatException.
                    // Setting an index beyond the item count throws ArgumentOutOfRangeException.
                    // The catch leaves the combo with no selection.
                    this._FANIExtEn_Enabled = Settings.Get("StandardComfort_Option_FANIExtEn", false) == "1";

                    this.lbInternalFanFeature.Visible = this._FANIExtEn_Enabled;
                    this.cbInternalFanFeature.Visible = this._FANIExtEn_Enabled;

                    // The stored selection is read whether or not the row is shown.
                    String store = Settings.Get("StandardComfort_Option_FANIExtSel", false);
                    if (String.IsNullOrEmpty(store))
                    {
                        this.cbInternalFanFeature.SelectedIndex = -1;
                    }
                    else
                    {
                        this.cbInternalFanFeature.SelectedIndex = Convert.ToInt32(store);
                    }

                    if (this._FANIExtEn_Enabled)
                    {
                        this.lbInternalFanFeature.Top = this.cbInternalFanFeature.Top = topLevels[levelCount];
                        levelCount++;
                    }
                }
                catch
                {
                    this.cbInternalFanFeature.SelectedIndex = -1;
                }
            }
            {
                //Lan / Synchronization
                try
                {
                    // Unlike the fan block, this block reads the stored selection and the extra
                    // item only when the row is enabled.
                    this._LANSynkExtEn = Settings.Get("StandardComfort_Option_LANSynkExtEn", false) == "1";

                    this.lbLanSynchronization.Visible = this._LANSynkExtEn;
                    this.cbLanSynchronization.Visible = this._LANSynkExtEn;

                    if (this._LANSynkExtEn)
                    {
                        this.lbLanSynchronization.Top = this.cbLanSynchronization.Top = topLevels[levelCount];
                        levelCount++;

                        // The extra entry is added only when both settings are present and the
                        // first one is non-zero. Its device value comes from the _Val setting.
                        // ChangeLanguage_LanSynchronization applies the same rule when it rebuilds
                        // the list later in the constructor.
                        String storeLanSync0 = Settings.Get("StandardComfort_Option_LanSyncExt_Option_0", false);
                        String storeLanSync0_val = Settings.Get("StandardComfort_Option_LanSyncExt_Option_0_Val", false);
                        if (!String.IsNullOrEmpty(storeLanSync0) && !String.IsNullOrEmpty(storeLanSync0_val))
                        {
                            if (Convert.ToInt32(storeLanSync0) != 0)
                            {
                                storeLanSync0 = LocalizedStrings.Get("LanSynchronization.EnabledWithoutAlarm");
                                this.cbLanSynchronization.Items.Add(new ComboboxItem(storeLanSync0, Convert.ToInt32(storeLanSync0_val)));
                            }
                        }

                        // The stored value is applied as a list index.
                        String storeLanSync = Settings.Get("StandardComfort_Option_LANSynkExtSel", false);
                        if (String.IsNullOrEmpty(storeLanSync))
                        {
                            this.cbLanSynchronization.SelectedIndex = -1;
                        }
                        else
                        {
                            this.cbLanSynchronization.SelectedIndex = Convert.ToInt32(storeLanSync);
                        }
                    }
                }
                catch
                {
                    this.cbLanSynchronization.SelectedIndex = -1;
                }
            }
            {
                //Standby
                try
                {
                    this._StandbyEn = Settings.Get("StandardComfort_Option_StandbyEn", false) == "1";

                    this.lbStandBy.Visible = this._StandbyEn;
                    this.cbStandBy.Visible = this._StandbyEn;

                    String store = Settings.Get("StandardComfort_Option_StandbySel", false);
                    if (String.IsNullOrEmpty(store))
                    {
                        this.cbStandBy.SelectedIndex = -1;
                    }
                    else
                    {
                        this.cbStandBy.SelectedIndex = Convert.ToInt32(store);
                    }
                    if (this._StandbyEn)
                    {
                        this.lbStandBy.Top = this.cbStandBy.Top = topLevels[levelCount];
                        levelCount++;
                    }
                }
                catch
                {
                    this.cbStandBy.SelectedIndex = -1;
                }
            }
            {
                //Extended Options
                try
                {
                    // The shown list is built from the per-option settings, so the stored
                    // selection below indexes into that filtered list.
                    this._ExtOptionsEn = Settings.Get("StandardComfort_Option_ExtOptionsEn", false) == "1";

                    this.lbExtendedOptions.Visible = this._ExtOptionsEn;
                    this.cbExtendedOptions.Visible = this._ExtOptionsEn;

                    if (this._ExtOptionsEn)
                    {
                        this.lbExtendedOptions.Top = this.cbExtendedOptions.Top = topLevels[levelCount];
                        levelCount++;

                        //Display extended options before selecting the option active
                        bool firstAvailable = true;
                        // Clear runs only on the first enabled option, so if none is enabled the
                        // list stays as it is here. For example, with keys 0 and 8 set to "1" and
                        // the rest empty or "0", the combo ends with two items valued 0 and 8 at
                        // indexes 0 and 1.
                        for (int i = 0; i < 13; i++)
                        {
                            String store = Settings.Get(extendedOptionsKeys[i], false);
                            if (!String.IsNullOrEmpty(store))
                            {                                
                                if (Convert.ToInt32(store) != 0)
                                {
                                    if (firstAvailable)
                                    {
                                        firstAvailable = false;
                                        this.cbExtendedOptions.Items.Clear();
                                    }
                                    store = LocalizedStrings.Get("ExtendedOptionsCap_Item" + i.ToString());
                                    this.cbExtendedOptions.Items.Add(new ComboboxItem(store, Convert.ToInt32(i)));
                                }
                            } //else empty
                        }

                        // Applied as an index into the items just built.
                        String storeExtOpt = Settings.Get("StandardComfort_Option_ExtOptionsSel", false);
                        if (String.IsNullOrEmpty(storeExtOpt))
                        {
                            this.cbExtendedOptions.SelectedIndex = -1;
                        }
                        else
                        {
                            this.cbExtendedOptions.SelectedIndex = Convert.ToInt32(storeExtOpt);
                        }
                    }
                }
                catch
                {
                    this.cbExtendedOptions.SelectedIndex = -1;
                }
            }
            {
                //Signalling
                try
                {
                    // Same pattern as the fan block: the stored selection is read in any case, and
                    // a slot is taken only if the row is shown.
                    this._AlarmReley = Settings.Get("StandardComfort_Option_AlarmReleyEn", false) == "1";

                    this.lbAlarmReley.Visible = this._AlarmReley;
                    this.cbAlarmRelay.Visible = this._AlarmReley;

                    String store = Settings.Get("StandardComfort_Option_AlarmReleySel", false);
                    if (String.IsNullOrEmpty(store))
                    {
                        this.cbAlarmRelay.SelectedIndex = -1;
                    }
                    else
                    {
                        this.cbAlarmRelay.SelectedIndex = Convert.ToInt32(store);
                    }
                    if (this._AlarmReley)
                    {
                        this.lbAlarmReley.Top = this.cbAlarmRelay.Top = topLevels[levelCount];
                        levelCount++;
                    }
                }
                catch
                {
                    this.cbAlarmRelay.SelectedIndex = -1;
                }
            }
            {
                //Password Signalling
                try
                {
                    // Last row in the packing order, so it takes whatever slot is left.
                    this._PasswordOffset = Settings.Get("StandardComfort_Option_PasswordOffsetEn", false) == "1";

                    this.lbPasswordOffset.Visible = this._PasswordOffset;
                    this.cbPasswordOffset.Visible = this._PasswordOffset;

                    String store = Settings.Get("StandardComfort_Option_PasswordOffsetSel", false);
                    if (String.IsNullOrEmpty(store))
                    {
                        this.cbPasswordOffset.SelectedIndex = -1;
                    }
                    else
                    {
                        this.cbPasswordOffset.SelectedIndex = Convert.ToInt32(store);
                    }
                    if (this._PasswordOffset)
                    {
                        this.lbPasswordOffset.Top = this.cbPasswordOffset.Top = topLevels[levelCount];
                        levelCount++;
                    }
                }
                catch
                {
                    this.cbPasswordOffset.SelectedIndex = -1;
                }
            }


            // Starts on the first address. The forced refresh below replaces it with the device
            // address.
            this.cbAddress.SelectedIndex = 0;
            
            // The map has to be filled before ChangeLanguage and RefreshParameters run. Both look
            // up every value from A1 up to NumOf, and a missing key throws KeyNotFoundException.
            this._SignalligCbs.Add(DeviceInfo.enSignaling.A1, this.cbA1);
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
           
            // ChangeLanguage clears and refills the lists the blocks above prepared, which drops
            // their selections. RefreshParameters(true) then sets every selection from the device
            // values.
            this.ChangeLanguage();
            this.RefreshParameters(true);

            // These replace the designer's description texts with localized ones.
            this.avSt.Description = LocalizedStrings.Get("StandardStDescription");
            this.avH1.Description = LocalizedStrings.Get("StandardH1Description");
            this.avH2.Description = LocalizedStrings.Get("StandardH2Description");
            this.avFi.Description = LocalizedStrings.Get("StandardFiDescription");

            // The designer leaves IgnoreEdit true. It is cleared only after the first forced
            // refresh has loaded device values into the controls.
            this.avSt.IgnoreEdit = false;
            this.avH1.IgnoreEdit = false;
            this.avH2.IgnoreEdit = false;
            this.avFi.IgnoreEdit = false;


            // An empty or zero setting drops the last item of every signalling combo, enabled or
            // not. A non-numeric value throws FormatException out of the constructor. This runs
            // after the first refresh, so later refreshes see the shorter list. A device mode
            // equal to the old last index is then no longer below Items.Count and shows as no
            // selection.
            String temp = Settings.Get("StandardComfort_Option_DisableSystemCode", false);
            if (String.IsNullOrEmpty(temp) || Convert.ToInt32(temp) == 0)
            {
                // remove last element (Disable of Tx232) of every signalling combo
                foreach (var cb in this._SignalligCbs)
                {
                    cb.Value.Items.RemoveAt(cb.Value.Items.Count - 1);
                }
            }


        }

        /// <summary>
        /// Runs Utilities.ReinitComboBox on the six option combos, then sets the value of LAN item
        /// 1 to 14. That is the same value ChangeLanguage_LanSynchronization gives Disabled. The
        /// cast needs item 1 to be a ComboboxItem and the list to hold at least two items,
        /// otherwise it throws.
        /// </summary>
        void ReinitComboBoxes()
        {
            Utilities.ReinitComboBox(this.cbInternalFanFeature);
            Utilities.ReinitComboBox(this.cbLanSynchronization);
            Utilities.ReinitComboBox(this.cbStandBy);
            Utilities.ReinitComboBox(this.cbExtendedOptions);
            Utilities.ReinitComboBox(this.cbAlarmRelay);
            Utilities.ReinitComboBox(this.cbPasswordOffset);
            
            ((ComboboxItem)this.cbLanSynchronization.Items[1]).Value = 14;
        }

        /// <summary>
        /// Rebuilds the item lists in the current language. Only enabled signalling combos are
        /// rebuilt; disabled ones keep their designer items. Each rebuild clears its list and so
        /// its selection, so the selections have to be set again afterwards.
        /// </summary>
        void ChangeLanguage()
        {

            for (DeviceInfo.enSignaling s = DeviceInfo.enSignaling.A1; s < DeviceInfo.enSignaling.NumOf; s++)
            {
                if(this._SignalligCbs[s].Enabled)
                {
                    this.ChangeLanguage_Signaling( this._SignalligCbs[s]);
                }
            }

            this.ChangeLanguage_InternalFanFeature();
            this.ChangeLanguage_LanSynchronization();
            this.ChangeLanguage_StandBy();
            this.ChangeLanguage_ExtendedOptions();
            this.ChangeLanguage_AlarmReley();
            this.ChangeLanguage_Passwords();
        }
       
        /// <summary>
        /// Adds one plain string per enSignalingMode in enum order, so the combo index equals the
        /// mode value. GetCurrentParametersValues casts SelectedIndex straight back to the enum,
        /// and RefreshParameters does the reverse. When no localized text exists, the enum name is
        /// shown.
        /// </summary>
        void ChangeLanguage_Signaling(ComboBox cb)
        {
            cb.Items.Clear();
            for (DeviceInfo.enSignalingMode ss = DeviceInfo.enSignalingMode.DisplayOnly; ss < DeviceInfo.enSignalingMode.NumOf; ss++)
            {
                String temp = LocalizedStrings.Get("SignalingMode." + ss.ToString());
                if (String.IsNullOrEmpty(temp))
                {
                    temp = ss.ToString();
                }
                cb.Items.Add(temp);
            }
        }

        /// <summary>
        /// Items carry the enum value, so selection goes by value, not by position.
        /// </summary>
        void ChangeLanguage_InternalFanFeature()
        {
            this.cbInternalFanFeature.Items.Clear();
            for (DeviceInfo.enInternalFanFeature ss = DeviceInfo.enInternalFanFeature.Standard; ss < DeviceInfo.enInternalFanFeature.NumOf; ss++)
            {
                String temp = LocalizedStrings.Get("InternalFanFeature." + ss.ToString());
                if (String.IsNullOrEmpty(temp))
                {
                    temp = ss.ToString();
                }
                this.cbInternalFanFeature.Items.Add(new ComboboxItem(temp, (int)ss));
            }
        }

        /// <summary>
        /// The loop begins at Enabled. The optional extra entry from Settings is appended after all
        /// the enum entries.
        /// </summary>
        void ChangeLanguage_LanSynchronization()
        {
            this.cbLanSynchronization.Items.Clear();
            for (DeviceInfo.enLanSynchronization ss = DeviceInfo.enLanSynchronization.Enabled; ss < DeviceInfo.enLanSynchronization.NumOf; ss++)
            {
                String temp = LocalizedStrings.Get("LanSynchronization." + ss.ToString());
                if (String.IsNullOrEmpty(temp))
                {
                    temp = ss.ToString();
                }
                // "Disabled" is bits 1-3 of the options word, as ReinitComboBoxes gives it.
                this.cbLanSynchronization.Items.Add(new ComboboxItem(temp, ss == DeviceInfo.enLanSynchronization.Disabled ? 14 : (int)ss));
            }

            String storeLanSync0 = Settings.Get("StandardComfort_Option_LanSyncExt_Option_0", false);
            String storeLanSync0_val = Settings.Get("StandardComfort_Option_LanSyncExt_Option_0_Val", false);
            if (!String.IsNullOrEmpty(storeLanSync0) && !String.IsNullOrEmpty(storeLanSync0_val))
            {
                if (Convert.ToInt32(storeLanSync0) != 0)
                {
                    storeLanSync0 = LocalizedStrings.Get("LanSynchronization.EnabledWithoutAlarm");
                    this.cbLanSynchronization.Items.Add(new ComboboxItem(storeLanSync0, Convert.ToInt32(storeLanSync0_val)));
                }
            }

        }

                /// <summary>
                /// Items carry the enum value, looked up under the StandBy. prefix, with the enum
                /// name as fallback.
                /// </summary>
                void ChangeLanguage_StandBy()
        {
            this.cbStandBy.Items.Clear();
            for (DeviceInfo.enStandBy ss = DeviceInfo.enStandBy.Disabled; ss < DeviceInfo.enStandBy.NumOf; ss++)
            {
                String temp = LocalizedStrings.Get("StandBy." + ss.ToString());
                if (String.IsNullOrEmpty(temp))
                {
                    temp = ss.ToString();
                }
                this.cbStandBy.Items.Add(new ComboboxItem(temp, (int)ss));
            }
        }

        /// <summary>
        /// Same filter as the constructor's loop: only options whose setting is present and
        /// non-zero get an item, valued by the option index. Unlike that loop, it always clears
        /// first, so with no option enabled the list ends up empty.
        /// </summary>
        void ChangeLanguage_ExtendedOptions()
        {
            this.cbExtendedOptions.Items.Clear();
            for (int i = 0; i < 13; i++)
            {
                String store = Settings.Get(this.extendedOptionsKeys[i], false);
                if (!String.IsNullOrEmpty(store))
                {
                    if (Convert.ToInt32(store) != 0)
                    {
                        store = LocalizedStrings.Get("ExtendedOptionsCap_Item" + i.ToString());
                        this.cbExtendedOptions.Items.Add(new ComboboxItem(store, Convert.ToInt32(i)));
                    }
                }
            }
        }
        
        /// <summary>
        /// Items carry the relay enum value, which RefreshParameters and GetCurrentParametersValues
        /// cast to and from int.
        /// </summary>
        void ChangeLanguage_AlarmReley()
        {
            this.cbAlarmRelay.Items.Clear();
            for (StandardComfortInfo.enAlarmRelay ss = StandardComfortInfo.enAlarmRelay.NormallyOn; ss < StandardComfortInfo.enAlarmRelay.NumOf; ss++)
            {
                String temp = LocalizedStrings.Get("AlarmRelay." + ss.ToString());
                if (String.IsNullOrEmpty(temp))
                {
                    temp = ss.ToString();
                }
                this.cbAlarmRelay.Items.Add(new ComboboxItem(temp, (int)ss));
            }
        }

        /// <summary>
        /// The localization key uses the numeric value. A value of 3, for example, looks up
        /// parametersForm_PasswdOffsetItem3.
        /// </summary>
        void ChangeLanguage_Passwords()
        {
            this.cbPasswordOffset.Items.Clear();
            for (StandardComfortInfo.enPasswordOffset ss = StandardComfortInfo.enPasswordOffset.PO_0; ss < StandardComfortInfo.enPasswordOffset.NumOf; ss++)
            {
                String temp = LocalizedStrings.Get("parametersForm_PasswdOffsetItem" + ((int)ss).ToString());
                if (String.IsNullOrEmpty(temp))
                {
                    temp = ss.ToString();
                }
                this.cbPasswordOffset.Items.Add(new ComboboxItem(temp, (int)ss));
            }
        }

        /// <summary>
        /// Only the Celsius button is wired. The two buttons share pnUnitDisplay, so checking
        /// Fahrenheit unchecks Celsius and also raises this handler. The four AnalogValue controls
        /// switch units together.
        /// </summary>
        private void rbUnitDisplayCelsius_CheckedChanged(object sender, EventArgs e)
        {
            this.avSt.IsCelsius = this.rbUnitDisplayCelsius.Checked;
            this.avH1.IsCelsius = this.rbUnitDisplayCelsius.Checked;
            this.avH2.IsCelsius = this.rbUnitDisplayCelsius.Checked;
            this.avFi.IsCelsius = this.rbUnitDisplayCelsius.Checked; 
        }

        /// <summary>
        /// Restores the saved bounds when there are any, and tells the main form that a parameters
        /// form is open.
        /// </summary>
        private void StandardComfortFrm_Load(object sender, EventArgs e)
        {
            Configuration.BoundBox rect = Configuration.GetStandardComfortRect();
            if (rect != null)
            {
                this.Location = new Point(rect.pos.X, rect.pos.Y);
                this.Size = new Size(rect.dim.Width, rect.dim.Height);
            }
            this._ParentForm.MenusWhenParametersFormIs(true);
        }

        /// <summary>
        /// _Closing is set before unsubscribing, so an update already queued for the UI thread does
        /// nothing.
        /// </summary>
        private void StandardComfortFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this._Closing = true;
            // Removing a new delegate for the same instance method detaches the one added in the
            // constructor, because delegates compare by target and method.
            this._OriginalInfo.OnUpDated -= new DeviceInfo.UpDated(this.OnUpdated);
            Configuration.SetStandardComfortRect(this.Location, this.Size);
            // Also keeps the selections that GetCurrentParametersValues stored with Settings.Set.
            Settings.Save();

            this._ParentForm.MenusWhenParametersFormIs(false);
        }
        
        /// <summary>
        /// The dialog's default button is No. On Yes, Default() changes the original itself, and
        /// the forced refresh copies every field into the working copy and the controls, replacing
        /// any on-screen edits.
        /// </summary>
        private void btDefault_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(LocalizedStrings.Get("Parameters_Default_Msg1") + "\r\n" + LocalizedStrings.Get("Parameters_Default_Msg2"),
                                LocalizedStrings.Get("Parameters_Default_Caption"),
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                this._OriginalInfo.Default();
                this.RefreshParameters(true);
            }
        }

        /// <summary>
        /// Confirms, with No as the default, then locks both buttons and gathers the control values
        /// into the working copy. It hands the copy's OrderedParameters to the parent form, shows
        /// ConnectFrm modally, and unlocks the buttons once the dialog closes. This method itself
        /// does not touch _OriginalInfo.
        /// </summary>
        private void btWrite_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(LocalizedStrings.Get("Parameters_Write_Msg1") + "\r\n" + LocalizedStrings.Get("Parameters_Write_Msg2"),
                                LocalizedStrings.Get("Parameters_Write_Caption"),
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                this.btDefault.Enabled = false;
                this.btWrite.Enabled = false;

                this.GetCurrentParametersValues();
                this._ParentForm.RequestUpdateParameters(this._CurrentInfo.OrderedParameters);

                this.btDefault.Enabled = false;
                this.btWrite.Enabled = false;

                // ShowDialog blocks until the dialog closes. A form shown with ShowDialog is not
                // disposed on closing, hence the explicit Dispose.
                ConnectFrm frm = new ConnectFrm(Configuration.GetCurrentPort(), false, false, true, null);
                frm.ShowDialog();
                frm.Dispose();
                this.btDefault.Enabled = true;
                this.btWrite.Enabled = true;
            }
        }

        /// <summary>
        /// May be raised off the UI thread. In that case Invoke runs this same method on the UI
        /// thread and waits for it, and the first call then returns. The refresh is unforced, so
        /// only fields whose device value changed are redrawn.
        /// </summary>
        private void OnUpdated(object sender, EventArgs arg)
        {
            if (!this._Closing)
            {
                if (this.rbUnitDisplayCelsius.InvokeRequired)
                {
                    this.rbUnitDisplayCelsius.Invoke((MethodInvoker)(() => { OnUpdated(sender, arg); }));
                    return;
                }
                this.RefreshParameters(false);
            }
        }

        /// <summary>
        /// For each field, the value is copied into the working copy and shown when the original
        /// differs from it or force is set; otherwise the control is left alone. Because the copy
        /// takes control values only in GetCurrentParametersValues, an unforced refresh keeps
        /// unsaved edits in every field the device did not change. For example, if the user moves
        /// St to 30 while the device and the copy hold 25, an update that changes only H1 leaves St
        /// showing 30.
        /// </summary>
        private void RefreshParameters(bool force)
        {
            if (this._CurrentInfo.MsAddress != this._OriginalInfo.MsAddress || force)
            {
                // The address is used directly as the list index. An address beyond the designer's
                // 19 items throws ArgumentOutOfRangeException.
                this.cbAddress.SelectedIndex = this._CurrentInfo.MsAddress = this._OriginalInfo.MsAddress;
            }
            for (DeviceInfo.enSignaling s = DeviceInfo.enSignaling.A1; s < DeviceInfo.enSignaling.NumOf; s++)
            {
                if (this._CurrentInfo[s] != this._OriginalInfo[s] || force)
                {
                    this._CurrentInfo[s] = this._OriginalInfo[s];
                    // Disabled combos get no selection, nor does a mode the combo does not list, but
                    // the working copy still takes the device value.
                    if(this._SignalligCbs[s].Enabled)
                    {
                        this._SignalligCbs[s].SelectedIndex = (int)this._CurrentInfo[s] < this._SignalligCbs[s].Items.Count ? (int)this._CurrentInfo[s] : -1;
                    }
                    else
                    {
                        this._SignalligCbs[s].SelectedIndex = -1;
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
            if (this._CurrentInfo.Fi != this._OriginalInfo.Fi || force)
            {
                this.avFi.Value = this._CurrentInfo.Fi = this._OriginalInfo.Fi;
            }
            if (this._CurrentInfo.InternalFanFeature != this._OriginalInfo.InternalFanFeature || force)
            {
                // The assignment inside the call updates the working copy first.
                // SelectCurrentItemCombobox then turns that value into the index that is shown.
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
            if (this._CurrentInfo.AlarmRelay != this._OriginalInfo.AlarmRelay || force)
            {
                // AlarmRelay and PasswordOffset are enums, cast to int for the lookup.
                this.cbAlarmRelay.SelectedIndex = Utilities.SelectCurrentItemCombobox(this.cbAlarmRelay, (int)(this._CurrentInfo.AlarmRelay = this._OriginalInfo.AlarmRelay));
            }
            if (this._CurrentInfo.PasswordOffset != this._OriginalInfo.PasswordOffset || force)
            {
                this.cbPasswordOffset.SelectedIndex = Utilities.SelectCurrentItemCombobox(this.cbPasswordOffset, (int)(this._CurrentInfo.PasswordOffset = this._OriginalInfo.PasswordOffset));
            }
            
            // Runs on every refresh, forced or not. A change to Checked raises CheckedChanged,
            // which passes the unit on to the AnalogValue controls.
            this.rbUnitDisplayCelsius.Checked = DeviceInfo.IsCelsius;
            this.rbUnitDisplayFahrenheit.Checked = !DeviceInfo.IsCelsius;


        }

        /// <summary>
        /// Reverse of RefreshParameters: moves control values into the working copy. A combo with
        /// no selection leaves its value in the copy unchanged, and disabled signalling combos are
        /// skipped. Each option selection is also stored in Settings as its numeric value, not its
        /// index.
        /// </summary>
        private void GetCurrentParametersValues()
        {
            this._CurrentInfo.SaveMeasureUnit(this.rbUnitDisplayCelsius.Checked);

            if (this.cbAddress.SelectedIndex != -1)
            {
                // Reads the item's text, not its index, through Convert.ToInt32, which throws
                // FormatException if the text is not a number.
                this._CurrentInfo.MsAddress = Convert.ToInt32(this.cbAddress.Items[this.cbAddress.SelectedIndex]);
            }
            for (DeviceInfo.enSignaling s = DeviceInfo.enSignaling.A1; s < DeviceInfo.enSignaling.NumOf; s++)
            {
                if (this._SignalligCbs[s].Enabled && this._SignalligCbs[s].SelectedIndex != -1)
                {
                    // Valid because ChangeLanguage_Signaling lists the modes in enum order.
                    this._CurrentInfo[s] = (DeviceInfo.enSignalingMode)this._SignalligCbs[s].SelectedIndex;
                }
            }
            // The analog values are always taken, even if unchanged.
            this._CurrentInfo.ST = this.avSt.Value;
            this._CurrentInfo.H1 = this.avH1.Value;
            this._CurrentInfo.H2 = this.avH2.Value;
            this._CurrentInfo.Fi = this.avFi.Value;
            if (this.cbInternalFanFeature.SelectedIndex != -1)
            {
                this._CurrentInfo.InternalFanFeature = Utilities.GetCurrentItemCombobox(this.cbInternalFanFeature);
                Settings.Set("StandardComfort_Option_FANIExtSel", this._CurrentInfo.InternalFanFeature.ToString());
            }
            if (this.cbLanSynchronization.SelectedIndex != -1)
            {
                this._CurrentInfo.LanSynchronization = Utilities.GetCurrentItemCombobox(this.cbLanSynchronization);
                Settings.Set("StandardComfort_Option_LANSynkExtSel", this._CurrentInfo.LanSynchronization.ToString());
            }
            if (this.cbStandBy.SelectedIndex != -1)
            {
                this._CurrentInfo.StandBy = Utilities.GetCurrentItemCombobox(this.cbStandBy);
                Settings.Set("StandardComfort_Option_StandbySel", this._CurrentInfo.StandBy.ToString());
            }
            if (this.cbExtendedOptions.SelectedIndex != -1)
            {
                this._CurrentInfo.ExtendedOptions = Utilities.GetCurrentItemCombobox(this.cbExtendedOptions);
                Settings.Set("StandardComfort_Option_ExtOptionsSel", this._CurrentInfo.ExtendedOptions.ToString());
            }
            if (this.cbAlarmRelay.SelectedIndex != -1)
            {
                this._CurrentInfo.AlarmRelay = (StandardComfortInfo.enAlarmRelay)Utilities.GetCurrentItemCombobox(this.cbAlarmRelay);
                Settings.Set("StandardComfort_Option_AlarmReleySel", ((int)this._CurrentInfo.AlarmRelay).ToString());
            }
            if (this.cbPasswordOffset.SelectedIndex != -1)
            {
                this._CurrentInfo.PasswordOffset = (StandardComfortInfo.enPasswordOffset)Utilities.GetCurrentItemCombobox(this.cbPasswordOffset);
                Settings.Set("StandardComfort_Option_PasswordOffsetSel", ((int)this._CurrentInfo.PasswordOffset).ToString());
            }

            // DeviceInfo.IsCelsius is static, so the unit chosen here is what any later refresh
            // shows.
            DeviceInfo.IsCelsius = this.rbUnitDisplayCelsius.Checked;
        }

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Runs only on an explicit Dispose (disposing true); base.Dispose then releases the
			// form and its child controls.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Designer-built layout; texts, positions and item lists come from the form's resources.
        /// Several designer values are overwritten at runtime: the lists by ChangeLanguage, the
        /// descriptions and IgnoreEdit by the constructor, and the values and selections by
        /// RefreshParameters. Only the Celsius radio button, the two buttons, Load and FormClosing
        /// are wired to handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StandardComfortFrm));
            this.gbConfiguration = new System.Windows.Forms.GroupBox();
            this.cbAddress = new System.Windows.Forms.ComboBox();
            this.lbAddress = new System.Windows.Forms.Label();
            this.pnUnitDisplay = new System.Windows.Forms.Panel();
            this.rbUnitDisplayFahrenheit = new System.Windows.Forms.RadioButton();
            this.lbUnitDisplay = new System.Windows.Forms.Label();
            this.rbUnitDisplayCelsius = new System.Windows.Forms.RadioButton();
            this.gbRegulations = new System.Windows.Forms.GroupBox();
            this.avFi = new NorvoLix.AnalogValue();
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
            this.gbOptions = new System.Windows.Forms.GroupBox();
            this.cbPasswordOffset = new System.Windows.Forms.ComboBox();
            this.lbPasswordOffset = new System.Windows.Forms.Label();
            this.cbAlarmRelay = new System.Windows.Forms.ComboBox();
            this.lbAlarmReley = new System.Windows.Forms.Label();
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
            this.cultureManager = new Infralution.Localization.CultureManager(this.components);
            this.gbConfiguration.SuspendLayout();
            this.pnUnitDisplay.SuspendLayout();
            this.gbRegulations.SuspendLayout();
            this.gbSignallings.SuspendLayout();
            this.gbOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbConfiguration
            // 
            resources.ApplyResources(this.gbConfiguration, "gbConfiguration");
            this.gbConfiguration.Controls.Add(this.cbAddress);
            this.gbConfiguration.Controls.Add(this.lbAddress);
            this.gbConfiguration.Controls.Add(this.pnUnitDisplay);
            this.gbConfiguration.Name = "gbConfiguration";
            this.gbConfiguration.TabStop = false;
            // 
            // cbAddress
            // 
            resources.ApplyResources(this.cbAddress, "cbAddress");
            this.cbAddress.Cursor = System.Windows.Forms.Cursors.Default;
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
            // pnUnitDisplay
            // 
            resources.ApplyResources(this.pnUnitDisplay, "pnUnitDisplay");
            this.pnUnitDisplay.Controls.Add(this.rbUnitDisplayFahrenheit);
            this.pnUnitDisplay.Controls.Add(this.lbUnitDisplay);
            this.pnUnitDisplay.Controls.Add(this.rbUnitDisplayCelsius);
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
            resources.ApplyResources(this.gbRegulations, "gbRegulations");
            this.gbRegulations.Controls.Add(this.avFi);
            this.gbRegulations.Controls.Add(this.avH2);
            this.gbRegulations.Controls.Add(this.avH1);
            this.gbRegulations.Controls.Add(this.avSt);
            this.gbRegulations.Name = "gbRegulations";
            this.gbRegulations.TabStop = false;
            // 
            // avFi
            // 
            resources.ApplyResources(this.avFi, "avFi");
            this.avFi.Caption = "Fi";
            this.avFi.Description = "Set point alarme deteção filtro";
            this.avFi.IgnoreEdit = true;
            this.avFi.IsAbsolute = true;
            this.avFi.IsCelsius = true;
            this.avFi.MaxValue = ((short)(99));
            this.avFi.MinValue = ((short)(10));
            this.avFi.Name = "avFi";
            this.avFi.Value = ((short)(50));
            // 
            // avH2
            // 
            resources.ApplyResources(this.avH2, "avH2");
            this.avH2.Caption = "H2";
            this.avH2.Description = "Histereses alarme alta temperatura";
            this.avH2.IgnoreEdit = true;
            this.avH2.IsAbsolute = false;
            this.avH2.IsCelsius = true;
            this.avH2.MaxValue = ((short)(15));
            this.avH2.MinValue = ((short)(3));
            this.avH2.Name = "avH2";
            this.avH2.Value = ((short)(5));
            // 
            // avH1
            // 
            resources.ApplyResources(this.avH1, "avH1");
            this.avH1.Caption = "H1";
            this.avH1.Description = "Regulagem histereses temperatura interna";
            this.avH1.IgnoreEdit = true;
            this.avH1.IsAbsolute = false;
            this.avH1.IsCelsius = true;
            this.avH1.MaxValue = ((short)(10));
            this.avH1.MinValue = ((short)(2));
            this.avH1.Name = "avH1";
            this.avH1.Value = ((short)(5));
            // 
            // avSt
            // 
            resources.ApplyResources(this.avSt, "avSt");
            this.avSt.Caption = "St";
            this.avSt.Description = "Regulagem set point temperatura interna";
            this.avSt.IgnoreEdit = true;
            this.avSt.IsAbsolute = true;
            this.avSt.IsCelsius = true;
            this.avSt.MaxValue = ((short)(68));
            this.avSt.MinValue = ((short)(20));
            this.avSt.Name = "avSt";
            this.avSt.Value = ((short)(50));
            // 
            // gbSignallings
            // 
            resources.ApplyResources(this.gbSignallings, "gbSignallings");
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
            // gbOptions
            // 
            resources.ApplyResources(this.gbOptions, "gbOptions");
            this.gbOptions.Controls.Add(this.cbPasswordOffset);
            this.gbOptions.Controls.Add(this.lbPasswordOffset);
            this.gbOptions.Controls.Add(this.cbAlarmRelay);
            this.gbOptions.Controls.Add(this.lbAlarmReley);
            this.gbOptions.Controls.Add(this.cbExtendedOptions);
            this.gbOptions.Controls.Add(this.lbExtendedOptions);
            this.gbOptions.Controls.Add(this.cbStandBy);
            this.gbOptions.Controls.Add(this.lbStandBy);
            this.gbOptions.Controls.Add(this.cbLanSynchronization);
            this.gbOptions.Controls.Add(this.lbLanSynchronization);
            this.gbOptions.Controls.Add(this.cbInternalFanFeature);
            this.gbOptions.Controls.Add(this.lbInternalFanFeature);
            this.gbOptions.Name = "gbOptions";
            this.gbOptions.TabStop = false;
            // 
            // cbPasswordOffset
            // 
            resources.ApplyResources(this.cbPasswordOffset, "cbPasswordOffset");
            this.cbPasswordOffset.FormattingEnabled = true;
            this.cbPasswordOffset.Items.AddRange(new object[] {
            resources.GetString("cbPasswordOffset.Items"),
            resources.GetString("cbPasswordOffset.Items1"),
            resources.GetString("cbPasswordOffset.Items2"),
            resources.GetString("cbPasswordOffset.Items3"),
            resources.GetString("cbPasswordOffset.Items4"),
            resources.GetString("cbPasswordOffset.Items5"),
            resources.GetString("cbPasswordOffset.Items6"),
            resources.GetString("cbPasswordOffset.Items7"),
            resources.GetString("cbPasswordOffset.Items8"),
            resources.GetString("cbPasswordOffset.Items9"),
            resources.GetString("cbPasswordOffset.Items10"),
            resources.GetString("cbPasswordOffset.Items11"),
            resources.GetString("cbPasswordOffset.Items12"),
            resources.GetString("cbPasswordOffset.Items13"),
            resources.GetString("cbPasswordOffset.Items14"),
            resources.GetString("cbPasswordOffset.Items15")});
            this.cbPasswordOffset.Name = "cbPasswordOffset";
            // 
            // lbPasswordOffset
            // 
            resources.ApplyResources(this.lbPasswordOffset, "lbPasswordOffset");
            this.lbPasswordOffset.Name = "lbPasswordOffset";
            // 
            // cbAlarmRelay
            // 
            resources.ApplyResources(this.cbAlarmRelay, "cbAlarmRelay");
            this.cbAlarmRelay.FormattingEnabled = true;
            this.cbAlarmRelay.Items.AddRange(new object[] {
            resources.GetString("cbAlarmRelay.Items"),
            resources.GetString("cbAlarmRelay.Items1")});
            this.cbAlarmRelay.Name = "cbAlarmRelay";
            // 
            // lbAlarmReley
            // 
            resources.ApplyResources(this.lbAlarmReley, "lbAlarmReley");
            this.lbAlarmReley.Name = "lbAlarmReley";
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
            resources.GetString("cbLanSynchronization.Items1"),
            resources.GetString("cbLanSynchronization.Items2")});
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
            // cultureManager
            // 
            this.cultureManager.ManagedControl = this;
            // 
            // StandardComfortFrm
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
            this.Name = "StandardComfortFrm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.StandardComfortFrm_FormClosing);
            this.Load += new System.EventHandler(this.StandardComfortFrm_Load);
            this.gbConfiguration.ResumeLayout(false);
            this.gbConfiguration.PerformLayout();
            this.pnUnitDisplay.ResumeLayout(false);
            this.pnUnitDisplay.PerformLayout();
            this.gbRegulations.ResumeLayout(false);
            this.gbSignallings.ResumeLayout(false);
            this.gbSignallings.PerformLayout();
            this.gbOptions.ResumeLayout(false);
            this.gbOptions.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
