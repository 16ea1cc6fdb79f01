/*
 * Sets the default thread culture and UI culture from the configured language's Dialect, shows an
 * about form without blocking, then runs the message loop on the main proxy form.
 */
using System;
using System.Windows.Forms;
using System.Globalization;

namespace NorvoLix
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// The Default language has an empty Dialect, which gives the invariant culture.
			CultureInfo cult = new CultureInfo(Configuration.GetCurrentLanguage().Dialect);
			System.Globalization.CultureInfo.DefaultThreadCurrentCulture = cult;
			System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = cult;

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			AboutForm aboutForm = new AboutForm(4);
			aboutForm.Show();

			Application.Run(new MainFormProxy());
		}
	}
}
