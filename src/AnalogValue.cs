/*
 * Shows one integer value, stored in Celsius in _Value, through a vertical slider and a text box
 * that display it in °C or °F. The Value setter, the unit switches, slider scrolling and Enter in
 * the box each update the stored value, the slider and the text together, and use the two
 * conversion helpers when IsCelsius is false. IgnoreEdit is saved and restored around each write
 * the code makes to the text, so tbVal_TextChanged shows those writes in black and user typing in
 * red until it is committed.
 */
using System;
using System.Windows.Forms;

namespace NorvoLix
{
    public partial class AnalogValue : UserControl
    {
        /// <summary>
        /// With these defaults the range is 0..10 and the value is 5; the constructor pushes them
        /// into the slider and the text through CelsiusChanged.
        /// </summary>
        private bool _IsCelsius = true;
        private bool _IsAbsolute = true;
        private int _Value = 5;
        private int _MaxValue = 10;
        /// <summary>
        /// IgnoreEdit is set before InitializeComponent so that TextChanged raised while the
        /// designer builds tbVal keeps the text black; afterwards typed text is marked.
        /// </summary>
        public AnalogValue()
        {
            IgnoreEdit = true;
            InitializeComponent();
            CelsiusChanged();
            IgnoreEdit = false;
        }

        public bool IgnoreEdit
        {
            get;
            set;
        }

        /// <summary>
        /// Changing a limit reapplies both slider limits, but the stored value is not clamped here.
        /// </summary>
        public int MaxValue
        {
            get => _MaxValue;
            set
            {
                _MaxValue = value;
                SetTrackLimits();
            }
        }

        /// <summary>
        /// Truncates toward zero: with IsAbsolute, 70 gives 38 / 1.8 = 21.1, so 21, and 0 gives
        /// -17.8, so -17. Without IsAbsolute the 32 offset is dropped and only the scale applies.
        /// </summary>
        int ConvertToCelcius(int value)
        {
            if (IsAbsolute)
                return (int)((value - 32) / 1.8);
            return (int)(value / 1.8);
        }

        /// <summary>
        /// With isAbsolute, 21 gives 37.8 + 32 = 69.8, truncated to 69; without it, 21 gives 37.
        /// </summary>
        static int ConvertToFahrenheit(int value, bool isAbsolute)
        {
            if (isAbsolute)
                return (int)(value * 1.8 + 32);
            return (int)(value * 1.8);
        }
        int _MinValue;
        public int MinValue
        {
            get => _MinValue;
            set
            {
                _MinValue = value;
                SetTrackLimits();
            }
        }

        /// <summary>
        /// The limits are kept in Celsius and converted for the slider in °F, so 0..10 becomes
        /// 32..50.
        /// </summary>
        void SetTrackLimits()
        {
            if (IsCelsius)
            {
                slider.Minimum = MinValue;
                slider.Maximum = MaxValue;
            }
            else
            {
                slider.Maximum = ConvertToFahrenheit(MaxValue,IsAbsolute);
                slider.Minimum = ConvertToFahrenheit(MinValue,IsAbsolute);
            }
        }
        public int Value
        {
            get => _Value;
            set
            {
                _Value = value;
                // A value set by code is not an unconfirmed edit, so its text stays black.
                bool ignorEd = IgnoreEdit;
                IgnoreEdit = true;
                SetTrackValue();
                SetTb();
                IgnoreEdit = ignorEd;
            }
        }

        void SetTrackValue()
        {
            if (IsCelsius)
                slider.Value = Value;
            else
                slider.Value = ConvertToFahrenheit(Value,IsAbsolute);
        }

        /// <summary>
        /// Writes _Value directly rather than through the Value setter, so the slider being dragged
        /// is not set again. In °F the reading is converted back to Celsius.
        /// </summary>
        void GetTrackValue()
        {
            if (IsCelsius)
                _Value = (int)slider.Value;
            else
                _Value = ConvertToCelcius((int)slider.Value);
        }

        public bool IsCelsius
        {
            get => _IsCelsius;
            set
            {
                _IsCelsius = value;
                CelsiusChanged();
            }
        }
        public bool IsAbsolute
        {
            get => _IsAbsolute;
            set
            {
                _IsAbsolute = value;
                CelsiusChanged();
            }
        }
        void SetTb()
        {
            if (IsCelsius)
                tbVal.Text = _Value.ToString();
            else
                tbVal.Text = ConvertToFahrenheit(_Value, IsAbsolute).ToString();
        }

        /// <summary>
        /// Reapplies the limits, the slider position, the text and the unit label after either flag
        /// changes, with IgnoreEdit held true so the rewritten text stays black.
        /// </summary>
        void CelsiusChanged()
        {
            bool ignorEd = IgnoreEdit;
            IgnoreEdit = true;
            SetTrackLimits();
            SetTrackValue();
            SetTb();
            if (IsCelsius)
                lbUm.Text = "°C";
            else
                lbUm.Text = "°F";
            IgnoreEdit = ignorEd;
        }
        public string Caption
        {
            get => gbItem.Text;
            set => gbItem.Text = value;
        }
        public string Description
        {
            get => tbDesc.Text;
            set => tbDesc.Text = value;
        }

        /// <summary>
        /// Only the text needs refreshing, because the slider already shows the new position.
        /// </summary>
        void slider_Scroll(object sender, ScrollEventArgs e)
        {
            GetTrackValue();

            bool ignorEd = IgnoreEdit;
            IgnoreEdit = true;
            SetTb();
            IgnoreEdit = ignorEd;
        }

        /// <summary>
        /// The typed value is committed only on Enter (char 13). It is converted back to Celsius
        /// when °F is shown. Text that is not an integer is not taken and stays marked; a value
        /// beyond the limits is taken as the nearest limit.
        /// </summary>
        void tbVal_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                int typed;
                if (!int.TryParse(tbVal.Text, out typed))
                    return;
                if (IsCelsius)
                    _Value = typed;
                else
                    _Value = ConvertToCelcius(typed);
                // For input out of range, the Value setter clamps it and rewrites both the slider
                // and the text: 15 with limits 0..10 stores and shows 10. Input within range keeps
                // the typed text.
                if (_Value < MinValue || _Value > MaxValue)
                    Value = Math.Min(Math.Max(_Value, MinValue), MaxValue);

                // Marks the entry as committed, clearing the red set while typing.
                tbVal.ForeColor = System.Drawing.Color.Black;
                SetTrackValue();
            }
        }

        void tbVal_TextChanged(object sender, EventArgs e)
        {
            if (IgnoreEdit)
                tbVal.ForeColor = System.Drawing.Color.Black;
            else
                tbVal.ForeColor = System.Drawing.Color.Red;
        }
    }
}
