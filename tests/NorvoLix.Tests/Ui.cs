using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace NorvoLix.Tests
{
    /// <summary>
    /// Driving the forms on the test thread: pumping its messages while the protocol works, and
    /// answering the message boxes the jobs show (Yes or OK), as a user would.
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// A forms timer ticks on the thread that made it, and xunit runs tests on several.
        /// </summary>
        [ThreadStatic]
        private static System.Windows.Forms.Timer _Answerer;

        /// <summary>
        /// The captions of the message boxes answered.
        /// </summary>
        public static readonly System.Collections.Generic.List<string> Answered = new System.Collections.Generic.List<string>();

        public static void AnswerMessageBoxes()
        {
            if (_Answerer != null)
                return;
            _Answerer = new System.Windows.Forms.Timer();
            _Answerer.Interval = 200;
            _Answerer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    Button button = box.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Yes" || b.Text == "OK");
                    if (button != null)
                    {
                        Answered.Add(box.Text);
                        button.PerformClick();
                    }
                }
            };
            _Answerer.Start();
        }

        /// <summary>
        /// Pumps the thread's messages until the condition holds; fails after the timeout.
        /// </summary>
        public static void PumpUntil(Func<bool> done, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// The main window, shown. Closing it ends DeviceProtocol.Istance, as the program's exit
        /// does; the next test then gets a new instance.
        /// </summary>
        public sealed class Window : IDisposable
        {
            public MainFormProxy Form { get; private set; }

            public Window(uint model)
            {
                Configuration.SetCurrentHardwareView(model);
                Configuration.SetCurrentPort(DeviceProtocolTests.Port);
                AnswerMessageBoxes();
                Form = new MainFormProxy();
                Form.Show();
                Application.DoEvents();
            }

            public void Dispose()
            {
                if (!Form.IsDisposed)
                    Form.Close();
                typeof(DeviceProtocol).GetField("_Istance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
        }
    }
}
