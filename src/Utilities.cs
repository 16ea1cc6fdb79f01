namespace NorvoLix
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public static class Utilities
    {
        /// <summary>
        /// Calculates the heat color from a specified temperature between 0 and maxTemperature.
        /// </summary>
        /// <param name="maxTemperature">Max temperature limit.</param>
        /// <param name="actualTemperature">The actual temperature.</param>
        /// <returns>Specified color</returns>
        public static Color CalculateHeatColor(int maxTemperature, int actualTemperature)
        {
            // R rises and B falls linearly across 0..maxTemperature. For example, max 100 and
            // actual 25 give R 63 and B 191. Values outside that range push a component outside
            // 0-255, which Color.FromArgb rejects.
            float R = (float)255 / maxTemperature * actualTemperature;
            float B = (float)255 / maxTemperature * (maxTemperature - actualTemperature);
            return Color.FromArgb((int)R, 0, (int)B);
        }

        /// <summary>
        /// Converts the measurement unit to Fahrenheit without offset in int format
        /// </summary>
        /// <param name="tCelsius">The input value in Celsius</param>
        /// <param name="offset">Zero conversion constant</param>
        /// <returns>The converted value</returns>
        public static uint CelsiusToFahrenheit(uint tCelsius, int offset)
        {
            // The cast to uint drops any fraction. For example, 250 tenths with offset 320 gives
            // 770.
            return (uint)CelsiusToFahrenheit((float)tCelsius, (float)offset);
        }

        /// <summary>
        /// Converts the measurement unit to Celsius without offset in int format
        /// </summary>
        /// <param name="tFahrenheit">The input value in Fahrenheit</param>
        /// <param name="offset">Zero conversion constant</param>
        /// <returns>The converted value</returns>
        public static uint FahrenheitToCelsius(uint tFahrenheit, int offset)
        {
            // Truncating cast: 770 with offset 320 gives 250, and 771 also gives 250.
            return (uint)FahrenheitToCelsius((float)tFahrenheit, (float)offset);
        }

        /// <summary>
        /// Converts the measurement unit to Fahrenheit without offset in float format
        /// </summary>
        /// <param name="tCelsius">The input value in Celsius</param>
        /// <param name="offset">Zero conversion constant</param>
        /// <returns>The converted value</returns>
        public static float CelsiusToFahrenheit(float tCelsius, float offset)
        {
            return ((tCelsius * 1.8f) + offset);
        }

        /// <summary>
        /// The default offset is 32, which suits whole degrees. Values in tenths need an offset of
        /// 320.
        /// </summary>
        public static double CelsiusToFahrenheit(double tCelsius, double offset = 32.0)
        {
            return ((tCelsius * 1.8) + offset);
        }

        /// <summary>
        /// Converts the measurement unit to Celsius without offset in float format
        /// </summary>
        /// <param name="tFahrenheit">The input value in Fahrenheit</param>
        /// <param name="offset">Zero conversion constant</param>
        /// <returns>The converted value</returns>
        public static float FahrenheitToCelsius(float tFahrenheit, float offset)
        {
            return ((tFahrenheit - offset) / 1.8f);
        }

        /// <summary>
        /// Reinitialises a ComboBox object for numeric index
        /// </summary>
        /// <param name="cb">The ComboBox object</param>
        public static void ReinitComboBox(System.Windows.Forms.ComboBox cb)
        {
            List<string> list = new List<string>();

            // Every item must still be a plain string, or the cast in the loop throws. After this
            // call the items are ComboboxItem objects, so the method can run only once per
            // ComboBox.
            foreach (string x in cb.Items)
            {
                list.Add(x);
            }

            cb.Items.Clear();

            int i = 0;

            // Values follow the original item order, starting at 0.
            foreach (string s in list)
            {
                cb.Items.Add(new ComboboxItem(s, i++));
            }
        }

        /// <summary>
        /// Searches a index inside items of a ComboBox object
        /// </summary>
        /// <param name="cb">The ComboBox object</param>
        /// <param name="index">The index to search</param>
        /// <returns></returns>
        public static int SelectCurrentItemCombobox(System.Windows.Forms.ComboBox cb, int index)
        {
            // Every item must be a ComboboxItem. The position of the first item whose Value
            // matches is returned, or -1 when there is none, which is the value SelectedIndex uses
            // for no selection.
            for (int i = 0; i < cb.Items.Count; i++)
            {
                if (((ComboboxItem)cb.Items[i]).Value == index)
                {
                    return (i);
                }

            }

            return (-1);
        }

        /// <summary>
        /// Gets the Value member (not the text) from the selected item of the ComboBox
        /// </summary>
        /// <param name="cb">The ComboBox object</param>
        /// <returns></returns>
        public static int GetCurrentItemCombobox(System.Windows.Forms.ComboBox cb)
        {
            // -1 means nothing is selected. It cannot be told apart from an item whose Value is
            // -1.
            if (cb.SelectedIndex == -1)
            {
                return -1;
            }

            return (((ComboboxItem)cb.Items[cb.SelectedIndex]).Value);
        }
    }
}
