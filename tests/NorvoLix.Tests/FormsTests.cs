/*
 * Builds each form of the program on a Ui.Window opened for the Air or Standard model, shows it,
 * and checks what it displays or writes back. Each form takes the window's MainFormProxy. The
 * parameter forms also cast the window's CurrentDeviceInfo to their model's info type, so the
 * window must be opened on the model of the form being built. Set-point entry is driven by
 * invoking the AnalogValue control's private key-press handler through reflection. The monitoring
 * test writes general configuration keys before it constructs the form, so the constructor reads
 * them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace NorvoLix.Tests
{
    /// <summary>
    /// Each form constructs and shows with its resources: its layout and texts come from its .resx
    /// (ApplyResources throws without them), the combo items too.
    /// </summary>
    [Collection("Protocol")]
    public class FormsTests
    {
        /// <summary>
        /// Walks the tree depth first, yielding each child and then that child's own descendants. A
        /// form therefore also yields the controls inside its panels and group boxes.
        /// </summary>
        private static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>
        /// DoEvents lets the shown form handle its pending messages before its texts are read. Only
        /// labels, ButtonBase controls (check boxes and radio buttons included) and group boxes
        /// must carry text, and the failure message names the form and the control.
        /// </summary>
        private static void ShowsItsTexts(Form form)
        {
            form.Show();
            Application.DoEvents();
            Assert.False(string.IsNullOrEmpty(form.Text), form.Name);
            foreach (Control c in All(form).Where(c => c is Label || c is ButtonBase || c is GroupBox))
                Assert.False(string.IsNullOrEmpty(c.Text), form.Name + "." + c.Name + " has no text");
            form.Close();
            form.Dispose();
        }

        [Theory]
        [InlineData("DeleteForm")]
        [InlineData("LongTermMonitoringFrm")]
        [InlineData("ChartFrm")]
        [InlineData("AirComfortFrm")]
        [InlineData("StandardComfortFrm")]
        public void Form_shows_the_texts_of_its_resources(string name)
        {
            // Only AirComfortFrm needs the Air model, because it casts CurrentDeviceInfo to
            // AirComfortInfo. Every other name runs under Standard, which StandardComfortFrm's
            // cast requires and the other forms accept.
            uint model = name == "AirComfortFrm" ? AirComfortInfo.ModelType : StandardComfortInfo.ModelType;
            using (var window = new Ui.Window(model))
            {
                MainFormProxy main = window.Form;
                Form form = name == "DeleteForm" ? new DeleteForm()
                    : name == "LongTermMonitoringFrm" ? new LongTermMonitoringFrm(main)
                    : name == "ChartFrm" ? new ChartFrm(main)
                    : name == "AirComfortFrm" ? new AirComfortFrm((AirComfortInfo)main.CurrentDeviceInfo, main)
                    : (Form)new StandardComfortFrm((StandardComfortInfo)main.CurrentDeviceInfo, main);
                ShowsItsTexts(form);
            }
        }

        /// <summary>
        /// Enter takes a typed whole number, the nearest limit for one beyond them, and nothing
        /// else.
        /// </summary>
        [Fact]
        public void Set_point_editor_takes_enter_within_its_limits()
        {
            using (var window = new Ui.Window(AirComfortInfo.ModelType))
            {
                MainFormProxy main = window.Form;
                Form form = new AirComfortFrm((AirComfortInfo)main.CurrentDeviceInfo, main);
                form.Show();
                AnalogValue h2 = Ui.Find<AnalogValue>(form, "avH2");
                TextBox text = Ui.Find<TextBox>(h2, "tbVal");
                // The handler is private, so reflection reaches it. It is then fed a carriage
                // return, the character that Enter delivers to a key-press handler.
                MethodInfo keyPress = typeof(AnalogValue).GetMethod("tbVal_KeyPress", BindingFlags.NonPublic | BindingFlags.Instance);

                // "abc" is no whole number, so Enter only marks the box red; Value is not asserted
                // for this case.
                text.Text = "abc";
                keyPress.Invoke(h2, new object[] { text, new KeyPressEventArgs('\r') });
                Assert.Equal(Color.Red, text.ForeColor);
                // 99 lies beyond the H2 limits, so Enter takes the nearest limit, 15, into both
                // Value and the text, and it resets the red left by the previous step to black.
                text.Text = "99";
                keyPress.Invoke(h2, new object[] { text, new KeyPressEventArgs('\r') });
                Assert.Equal(new object[] { 15, "15", Color.Black }, new object[] { h2.Value, text.Text, text.ForeColor });
                form.Close();
            }
        }

        /// <summary>
        /// A configuration written before the door-open and set-point keys existed gets them.
        /// </summary>
        [Fact]
        public void Monitoring_form_adds_the_keys_an_older_configuration_lacks()
        {
            // These values mimic an older configuration: the error key is set and the door-open
            // and set-point keys are empty. Constructing the form alone must write "0" into both,
            // so the form is disposed without being shown.
            Configuration.SetGeneralKey("MeasurmentCbError", "1");
            Configuration.SetGeneralKey("MeasurmentCbDoorOpen", "");
            Configuration.SetGeneralKey("MeasurmentCbSetPointReached", "");
            using (var window = new Ui.Window(AirComfortInfo.ModelType))
            {
                new LongTermMonitoringFrm(window.Form).Dispose();

                Assert.Equal("0", Configuration.GetGeneralKey("MeasurmentCbDoorOpen"));
                Assert.Equal("0", Configuration.GetGeneralKey("MeasurmentCbSetPointReached"));
            }
        }

        [Fact]
        public void About_shows_its_picture_and_closes_itself()
        {
            AboutForm about = new AboutForm(1);
            about.Show();
            // The background picture must have exactly this size. PumpUntil then waits, with a
            // limit of 10, for the form to dispose itself without any close call from the test.
            Assert.Equal(new System.Drawing.Size(480, 400), about.BackgroundImage.Size);
            Ui.PumpUntil(() => about.IsDisposed, 10);
        }

        /// <summary>
        /// The address items are the addresses, the signalling combos hold the three modes offered
        /// while the system code option is off, and the rows the model has no parameter for are
        /// disabled and shown empty.
        /// </summary>
        [Theory]
        [InlineData("air")]
        [InlineData("standard")]
        public void Parameter_form_offers_addresses_modes_and_the_model_rows(string model)
        {
            using (var window = new Ui.Window(model == "air" ? AirComfortInfo.ModelType : StandardComfortInfo.ModelType))
            {
                MainFormProxy main = window.Form;
                // The address is written into the model's own MSADDRESS parameter before the form
                // is built, so the address combo must show "5" as its text among its 19 items.
                window.Form.CurrentDeviceInfo.Parameters[model == "air" ? "AIR_MSADDRESS" : "STD_MSADDRESS"].Val = 5;
                Form form = model == "air" ? new AirComfortFrm((AirComfortInfo)main.CurrentDeviceInfo, main)
                    : (Form)new StandardComfortFrm((StandardComfortInfo)main.CurrentDeviceInfo, main);
                form.Show();

                ComboBox address = Ui.Find<ComboBox>(form, "cbAddress");
                Assert.Equal(19, address.Items.Count);
                Assert.Equal("5", address.Text);
                // These are the rows of cbA1 to cbA20 that the model has no parameter for: twelve
                // rows for Air and only row 20 for Standard.
                int[] missing = model == "air" ? new[] { 3, 4, 5, 6, 7, 9, 11, 12, 13, 14, 15, 20 } : new[] { 20 };
                for (int a = 1; a <= 20; a++)
                {
                    ComboBox signalling = Ui.Find<ComboBox>(form, "cbA" + a);
                    // Each combo and its lbA label must share the same state: enabled exactly when
                    // the row is not in the missing list.
                    Assert.Equal(!missing.Contains(a), signalling.Enabled);
                    Assert.Equal(!missing.Contains(a), Ui.Find<Label>(form, "lbA" + a).Enabled);
                    // An enabled row offers exactly the three modes, in this order. A disabled row
                    // must have no selection (index -1), which is why it shows empty.
                    if (signalling.Enabled)
                        Assert.Equal(new[] { "Display only", "Activate relay 1", "Activate relay 2" }, signalling.Items.Cast<object>().Select(i => i.ToString()));
                    else
                        Assert.Equal(-1, signalling.SelectedIndex);
                }
                Assert.True(Ui.Find<ComboBox>(form, "cbExtendedOptions").Visible);
                // While the parameter form is open, the main window's connect button is disabled.
                // Closing the form must enable it again.
                Assert.False(main.Controls.Find("btConnect", true)[0].Enabled);
                form.Close();
                Assert.True(main.Controls.Find("btConnect", true)[0].Enabled);
            }
        }
    }
}
