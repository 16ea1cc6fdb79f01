/*
 * Reads and writes the application's settings in the executable's appSettings section: the chosen
 * language, the stored position and size of five rectangles, a port string, a hardware view
 * number, a points-per-page limit and arbitrary named keys. All methods share one configuration
 * object, which is opened on demand by whichever method runs first. Most getters read their keys
 * once and keep the result in a static field. Setters update that field, write through an
 * add-or-replace helper and save the modified sections straight away. The language setters clear
 * the cached language instead, so the next GetCurrentLanguage reads the new choice back from the
 * configuration.
 */
using System.Configuration;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace NorvoLix
{
	public static class Configuration
	{
		/// <summary>
		/// Filled once by AvailableLanguages and never rebuilt, so languages added to the
		/// configuration later in the session are not seen.
		/// </summary>
		private static Dictionary<string, Language> _AvailableLanguages = null;

		public static Dictionary<string, Language> AvailableLanguages()
		{
			// Opens the shared configuration on first use; most methods below repeat this check
			// before touching appSettings.
			if (_Configuration == null)
				if ((_Configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)) == null)
					return null;

			if (_AvailableLanguages == null)
			{
				_AvailableLanguages = new Dictionary<string, Language>();
				// Scans numbered keys from Language01 upward and stops at the first gap: with
				// Language01, Language02 and Language04 present, only the first two are read.
				for (int i = 1; i < int.MaxValue; ++i)
				{
					// The "00" format pads to at least two digits, so i = 7 gives Language07 and i
					// = 100 gives Language100.
					string key = "Language" + i.ToString("00");
					KeyValueConfigurationElement cle = _Configuration.AppSettings.Settings[key];
					if (cle == null)
						break;

					// Each value is Name;Dialect, so "French;fr-FR" gives Name French and Dialect
					// fr-FR; any parts after the second are ignored.
					string[] sl = cle.Value.Split(';');
					// A value without a semicolon is skipped. A name repeated under two keys makes
					// Dictionary.Add throw ArgumentException.
					if (sl.Length >= 2)
						_AvailableLanguages.Add(sl[0], new Configuration.Language(sl[0], sl[1]));
				}
			}

			return _AvailableLanguages;
		}

		/// <summary>
		/// Null means not yet resolved; the language setters reset it to null so the next read
		/// resolves it again from the stored name.
		/// </summary>
		private static Configuration.Language _CurrentLanguage = null;
		public static Language GetCurrentLanguage()
		{
			if (_Configuration == null)
				if ((_Configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)) == null)
					return null;

			if (_CurrentLanguage == null)
			{
				// Starts from a Default language with an empty Dialect, which is kept when
				// CurrentLanguage is missing or names no listed language.
				_CurrentLanguage = new Language("Default");
				KeyValueConfigurationElement cle = _Configuration.AppSettings.Settings["CurrentLanguage"];
				// The result is the same Language instance that the available-languages dictionary
				// holds, not a copy.
				if (cle != null && AvailableLanguages().ContainsKey(cle.Value))
					_CurrentLanguage = AvailableLanguages()[cle.Value];
			}

			return _CurrentLanguage;
		}

		public static string GetCurrentLanguageName()
		{
			return GetCurrentLanguage().Name;
		}

		/// <summary>
		/// Any name not present in AvailableLanguages is ignored without error, and nothing is
		/// saved.
		/// </summary>
		public static void SetCurrentLanguge(Language newLangage)
		{
			if (_Configuration == null)
				if ((_Configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)) == null)
					return;

			if (AvailableLanguages().ContainsKey(newLangage.Name)) // new language have to be added in Available languages !
			{
				// Writes through the existing CurrentLanguage entry rather than UpdateAppSetting,
				// so that key must already be present in the configuration.
				_Configuration.AppSettings.Settings["CurrentLanguage"].Value = newLangage.Name;
				_Configuration.Save(ConfigurationSaveMode.Modified);
				// Clearing the cache after the save makes the next GetCurrentLanguage read the
				// stored name again.
				_CurrentLanguage = null;
			}
		}

		/// <summary>
		/// Works like SetCurrentLanguge but takes a name and also accepts Default. Default is
		/// absent from the dictionary unless configured, so GetCurrentLanguage then finds no match
		/// and falls back to its Default language with an empty Dialect.
		/// </summary>
		public static void SetCurrentLanguageName(string newLanguageName)
		{
			if (_Configuration == null)
				if ((_Configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)) == null)
					return;

			if (AvailableLanguages().ContainsKey(newLanguageName) || newLanguageName == "Default") // new language have to be added in Available languages !
			{
				_Configuration.AppSettings.Settings["CurrentLanguage"].Value = newLanguageName;
				_Configuration.Save(ConfigurationSaveMode.Modified);
				_CurrentLanguage = null;
			}
		}

		/// <summary>
		/// Once set, GetMainFrameRect returns this value as is, without reading the configuration
		/// or checking IsEmpty.
		/// </summary>
		private static Configuration.BoundBox _MainFrameRect = null;

		/// <summary>
		/// Missing keys leave their fields at zero. A zero width or height counts as no stored
		/// position and returns null, on every call.
		/// </summary>
		public static BoundBox GetMainFrameRect()
		{
			if (_MainFrameRect == null)
			{
				_MainFrameRect = new BoundBox();
				if (_Configuration == null)
					if ((_Configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)) == null)
						return null;

				// Parsed with the invariant culture, the same culture SetMainFrameRect writes
				// with, so "-20" reads back as -20 whatever the user's culture. Non-numeric text
				// throws FormatException.
				KeyValueConfigurationElement cle = _Configuration.AppSettings.Settings["MainFrame.X"];
				if (cle != null)
					_MainFrameRect.pos.X = System.Convert.ToInt32(cle.Value, CultureInfo.InvariantCulture);

				cle = _Configuration.AppSettings.Settings["MainFrame.Y"];
				if (cle != null)
					_MainFrameRect.pos.Y = System.Convert.ToInt32(cle.Value, CultureInfo.InvariantCulture);

				cle = _Configuration.AppSettings.Settings["MainFrame.Width"];
				if (cle != null)
					_MainFrameRect.dim.Width = System.Convert.ToInt32(cle.Value, CultureInfo.InvariantCulture);

				cle = _Configuration.AppSettings.Settings["MainFrame.Height"];
				if (cle != null)
					_MainFrameRect.dim.Height = System.Convert.ToInt32(cle.Value, CultureInfo.InvariantCulture);

				if (_MainFrameRect.IsEmpty())
				{
					_MainFrameRect = null;
					return null;
				}
			}

			// Returns the cached instance itself, so a caller's changes to pos or dim alter what
			// later calls return, but not the stored keys until a setter saves.
			return _MainFrameRect;
		}

		/// <summary>
		/// Within the session the stored box is returned by GetMainFrameRect even when empty; only
		/// a fresh read turns a zero width or height into null.
		/// </summary>
		public static void SetMainFrameRect(BoundBox r)
		{
			if (_MainFrameRect == null)
			{
				_MainFrameRect = new BoundBox();
				if (_Configuration == null)
					if ((_Configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)) == null)
						return;
			}
			// Keeps the caller's object, not a copy. A null r throws at the first key write below.
			_MainFrameRect = r;

			// For example, Point(10, 20) with Size(800, 600) stores MainFrame.X=10,
			// MainFrame.Y=20, MainFrame.Width=800 and MainFrame.Height=600, and each key is added
			// if absent.
			UpdateAppSetting("MainFrame.X", _MainFrameRect.pos.X.ToString(CultureInfo.InvariantCulture));
			UpdateAppSetting("MainFrame.Y", _MainFrameRect.pos.Y.ToString(CultureInfo.InvariantCulture));
			UpdateAppSetting("MainFrame.Width", _MainFrameRect.dim.Width.ToString(CultureInfo.InvariantCulture));
			UpdateAppSetting("MainFrame.Height", _MainFrameRect.dim.Height.ToString(CultureInfo.InvariantCulture));

			// A single save after all four keys are written, covering only modified sections.
			_Configuration.Save(ConfigurationSaveMode.Modified);
		}

		/// <summary>
		/// Point and Size are structs, so the new BoundBox gets its own copies of their values.
		/// </summary>
		public static void SetMainFrameRect(Point p, Size s)
		{
			SetMainFrameRect(new BoundBox(p, s));
		}

		/// <summary>
		/// The chart frame, air comfort, standard comfort and long-term monitoring rectangles below
		/// follow the same read-once, write-through pattern as the main frame, each under its own
		/// key prefix.
		/// </summary>
		private static Configuration.BoundBox _ChartFrameRect = null;

		public static BoundBox GetChartFrameRect()
		{
			if (_ChartFrameRect == null)
			{
				_ChartFrameRect = new BoundBox();
				if (_Configuration == null)
					if ((_Configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)) == null)
						return null;

				KeyValueConfigurationElement cle = _Configuration.AppSettings.Settings["ChartFrame.X"];
				if (cle != null)
					_ChartFrameRect.pos.X = System.Convert.ToInt32(cle.Value, CultureInfo.InvariantCulture);

				cle = _Configuration.AppSettings.Settings["ChartFrame.Y"];
				if (cle != null)
					_ChartFrameRect.pos.Y = System.Convert.ToInt32(cle.Value, CultureInfo.InvariantCulture);

				cle = _Configuration.AppSettings.Settings["ChartFrame.Width"];
				if (cle != null)
					_ChartFrameRect.dim.Width = System.Convert.ToInt32(cle.Value, CultureInfo.InvariantCulture);

				cle = _Configuration.AppSettings.Settings["ChartFrame.Height"];
				if (cle != null)
					_ChartFrameRect.dim.Height = System.Convert.ToInt32(cle.Value, CultureInfo.InvariantCulture);

				if (_ChartFrameRect.IsEmpty())
				{
					_ChartFrameRect = null;
					return null;
				}
			}

			return _ChartFrameRect;
		}

		public static void SetChartFrameRect(BoundBox r)
		{
			if (_ChartFrameRect == null)
			{
				_ChartFrameRect = new BoundBox();
				if (_Configuration == null)
					if ((_Configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)) == null)
						return;
			}
			_ChartFrameRect = r;

			UpdateAppSetting("ChartFrame.X", _ChartFrameRect.pos.X.ToString(CultureInfo.InvariantCulture));
			UpdateAppSetting("ChartFrame.Y", _ChartFrameRect.pos.Y.ToString(CultureInfo.InvariantCulture));
			UpdateAppSetting("ChartFrame.Width", _ChartFrameRect.dim.Width.ToString(CultureInfo.InvariantCulture));
			UpdateAppSetting("ChartFrame.Height", _ChartFrameRect.dim.Height.ToString(CultureInfo.InvariantCulture));
			_Configuration.Save(ConfigurationSaveMode.Modified);
		}

		public static void SetChartFrameRect(Point p, Size s)
		{
			SetChartFrameRect(new BoundBox(p, s));
		}

		/// <summary>
		/// Stays null until a CurrentPort key is found, so while the key is missing, each call
		/// looks it up again.
		/// </summary>
		private static string _CurrentPort = null;
		public static string GetCurrentPort()
		{
			if (_CurrentPort == null)
			{
				if (_Configuration == null)
					if ((_Configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)) == null)
						return null;

				KeyValueConfigurationElement cle = _Configuration.AppSettings.Settings["CurrentPort"];
				if (cle != null)
					_CurrentPort = cle.Value;
			}

			return _CurrentPort;
		}
		/// <summary>
		/// Updates the cache before writing, so GetCurrentPort returns the new port without a fresh
		/// lookup.
		/// </summary>
		public static void SetCurrentPort(string port)
		{
			if (_Configuration == null)
				if ((_Configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)) == null)
					return;
			_CurrentPort = port;
			UpdateAppSetting("CurrentPort", _CurrentPort);
			_Configuration.Save(ConfigurationSaveMode.Modified);
		}

		/// <summary>
		/// uint.MaxValue marks not loaded. A missing key, or a stored value of uint.MaxValue, makes
		/// each call look again and return uint.MaxValue.
		/// </summary>
		private static uint _CurrentHardwareView = uint.MaxValue;
		public static uint GetCurrentHardwareView()
		{
			if (_CurrentHardwareView == uint.MaxValue)
			{
				if (_Configuration == null)
					if ((_Configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)) == null)
						return uint.MaxValue;

				KeyValueConfigurationElement cle = _Configuration.AppSettings.Settings["CurrentHardwareView"];
				if (cle != null)
					_CurrentHardwareView = System.Convert.ToUInt32(cle.Value);
			}

			return _CurrentHardwareView;
		}
		public static void SetCurrentHardwareView(uint value)
		{
			if (_Configuration == null)
				if ((_Configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)) == null)
					return;
			_CurrentHardwareView = value;
			UpdateAppSetting("CurrentHardwareView", _CurrentHardwareView.ToString());
			_Configuration.Save(ConfigurationSaveMode.Modified);
		}

		/// <summary>
		/// -1 marks not loaded, so with no MaxPointsPerPage key the getter returns -1 and looks
		/// again on each call.
		/// </summary>
		private static int _MaxPointsPerPage = -1;
		public static int GetMaxPointsPerPage()
		{
			if (_MaxPointsPerPage == -1)
			{
				if (_Configuration == null)
					if ((_Configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)) == null)
						return -1;

				KeyValueConfigurationElement cle = _Configuration.AppSettings.Settings["MaxPointsPerPage"];
				if (cle != null)
					_MaxPointsPerPage = System.Convert.ToInt32(cle.Value);
			}

			return _MaxPointsPerPage;
		}
		public static void SetMaxPointsPerPage(int value)
		{
			if (_Configuration == null)
				if ((_Configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)) == null)
					return;
			_MaxPointsPerPage = value;
			UpdateAppSetting("MaxPointsPerPage", _MaxPointsPerPage.ToString());
			_Configuration.Save(ConfigurationSaveMode.Modified);
		}

		/// <summary>
		/// Stored as "1" for true and an empty string for false. When read, any non-empty value,
		/// such as "0", counts as true.
		/// </summary>
		public static bool ReportSaved
		{
			get { return !string.IsNullOrEmpty(GetGeneralKey("ReportSaved")); }
			set { SetGeneralKey("ReportSaved", value ? "1" : ""); }
		}

		/// <summary>
		/// Reads as an empty string when the key is missing, because GetGeneralKey returns "" for
		/// absent keys.
		/// </summary>
		public static string LastReportSavedFilename
		{
			get { return GetGeneralKey("LastReportSavedFilename"); }
			set { SetGeneralKey("LastReportSavedFilename", value); }
		}

		private static BoundBox _AirComfortRect = null;
		public static BoundBox GetAirComfortRect()
		{
			if (_AirComfortRect == null)
			{
				_AirComfortRect = new BoundBox();
				if (_Configuration == null)
					if ((_Configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)) == null)
						return null;

				KeyValueConfigurationElement cle = _Configuration.AppSettings.Settings["AirComfort.X"];
				if (cle != null)
					_AirComfortRect.pos.X = System.Convert.ToInt32(cle.Value, CultureInfo.InvariantCulture);

				cle = _Configuration.AppSettings.Settings["AirComfort.Y"];
				if (cle != null)
					_AirComfortRect.pos.Y = System.Convert.ToInt32(cle.Value, CultureInfo.InvariantCulture);

				cle = _Configuration.AppSettings.Settings["AirComfort.Width"];
				if (cle != null)
					_AirComfortRect.dim.Width = System.Convert.ToInt32(cle.Value, CultureInfo.InvariantCulture);

				cle = _Configuration.AppSettings.Settings["AirComfort.Height"];
				if (cle != null)
					_AirComfortRect.dim.Height = System.Convert.ToInt32(cle.Value, CultureInfo.InvariantCulture);

				if (_AirComfortRect.IsEmpty())
				{
					_AirComfortRect = null;
					return null;
				}
			}

			return _AirComfortRect;
		}

		public static void SetAirComfortRect(BoundBox r)
		{
			if (_AirComfortRect == null)
			{
				_AirComfortRect = new BoundBox();
				if (_Configuration == null)
					if ((_Configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)) == null)
						return;
			}
			_AirComfortRect = r;

			UpdateAppSetting("AirComfort.X", _AirComfortRect.pos.X.ToString(CultureInfo.InvariantCulture));
			UpdateAppSetting("AirComfort.Y", _AirComfortRect.pos.Y.ToString(CultureInfo.InvariantCulture));
			UpdateAppSetting("AirComfort.Width", _AirComfortRect.dim.Width.ToString(CultureInfo.InvariantCulture));
			UpdateAppSetting("AirComfort.Height", _AirComfortRect.dim.Height.ToString(CultureInfo.InvariantCulture));

			_Configuration.Save(ConfigurationSaveMode.Modified);
		}
		public static void SetAirComfortRect(Point p, Size s)
		{
			SetAirComfortRect(new BoundBox(p, s));
		}


		private static BoundBox _StandardComfortRect = null;
		public static BoundBox GetStandardComfortRect()
		{
			if (_StandardComfortRect == null)
			{
				_StandardComfortRect = new BoundBox();
				if (_Configuration == null)
					if ((_Configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)) == null)
						return null;

				KeyValueConfigurationElement cle = _Configuration.AppSettings.Settings["StandardComfort.X"];
				if (cle != null)
					_StandardComfortRect.pos.X = System.Convert.ToInt32(cle.Value, CultureInfo.InvariantCulture);

				cle = _Configuration.AppSettings.Settings["StandardComfort.Y"];
				if (cle != null)
					_StandardComfortRect.pos.Y = System.Convert.ToInt32(cle.Value, CultureInfo.InvariantCulture);

				cle = _Configuration.AppSettings.Settings["StandardComfort.Width"];
				if (cle != null)
					_StandardComfortRect.dim.Width = System.Convert.ToInt32(cle.Value, CultureInfo.InvariantCulture);

				cle = _Configuration.AppSettings.Settings["StandardComfort.Height"];
				if (cle != null)
					_StandardComfortRect.dim.Height = System.Convert.ToInt32(cle.Value, CultureInfo.InvariantCulture);

				if (_StandardComfortRect.IsEmpty())
				{
					_StandardComfortRect = null;
					return null;
				}
			}

			return _StandardComfortRect;
		}

		public static void SetStandardComfortRect(BoundBox r)
		{
			if (_StandardComfortRect == null)
			{
				_StandardComfortRect = new BoundBox();
				if (_Configuration == null)
					if ((_Configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)) == null)
						return;
			}
			_StandardComfortRect = r;

			UpdateAppSetting("StandardComfort.X", _StandardComfortRect.pos.X.ToString(CultureInfo.InvariantCulture));
			UpdateAppSetting("StandardComfort.Y", _StandardComfortRect.pos.Y.ToString(CultureInfo.InvariantCulture));
			UpdateAppSetting("StandardComfort.Width", _StandardComfortRect.dim.Width.ToString(CultureInfo.InvariantCulture));
			UpdateAppSetting("StandardComfort.Height", _StandardComfortRect.dim.Height.ToString(CultureInfo.InvariantCulture));
			_Configuration.Save(ConfigurationSaveMode.Modified);
		}

		public static void SetStandardComfortRect(Point p, Size s)
		{
			SetStandardComfortRect(new BoundBox(p, s));
		}

		/// <summary>
		/// Here the setter comes before the getter, but the LongTermMonitoring keys are read and
		/// written the same way as the other rectangles.
		/// </summary>
		private static BoundBox _LongTermMonitoringRect = null;
		public static void SetLongTermMonitoringRect(BoundBox r)
		{
			if (_LongTermMonitoringRect == null)
			{
				_LongTermMonitoringRect = new BoundBox();
				if (_Configuration == null)
					if ((_Configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)) == null)
						return;
			}
			_LongTermMonitoringRect = r;

			UpdateAppSetting("LongTermMonitoring.X", _LongTermMonitoringRect.pos.X.ToString(CultureInfo.InvariantCulture));
			UpdateAppSetting("LongTermMonitoring.Y", _LongTermMonitoringRect.pos.Y.ToString(CultureInfo.InvariantCulture));
			UpdateAppSetting("LongTermMonitoring.Width", _LongTermMonitoringRect.dim.Width.ToString(CultureInfo.InvariantCulture));
			UpdateAppSetting("LongTermMonitoring.Height", _LongTermMonitoringRect.dim.Height.ToString(CultureInfo.InvariantCulture));
			_Configuration.Save(ConfigurationSaveMode.Modified);
		}

		public static void SetLongTermMonitoringRect(Point p, Size s)
		{
			SetLongTermMonitoringRect(new BoundBox(p, s));
		}

		public static BoundBox GetLongTermMonitoringRect()
		{
			if (_LongTermMonitoringRect == null)
			{
				_LongTermMonitoringRect = new BoundBox();
				if (_Configuration == null)
					if ((_Configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)) == null)
						return null;

				KeyValueConfigurationElement cle = _Configuration.AppSettings.Settings["LongTermMonitoring.X"];
				if (cle != null)
					_LongTermMonitoringRect.pos.X = System.Convert.ToInt32(cle.Value, CultureInfo.InvariantCulture);

				cle = _Configuration.AppSettings.Settings["LongTermMonitoring.Y"];
				if (cle != null)
					_LongTermMonitoringRect.pos.Y = System.Convert.ToInt32(cle.Value, CultureInfo.InvariantCulture);

				cle = _Configuration.AppSettings.Settings["LongTermMonitoring.Width"];
				if (cle != null)
					_LongTermMonitoringRect.dim.Width = System.Convert.ToInt32(cle.Value, CultureInfo.InvariantCulture);

				cle = _Configuration.AppSettings.Settings["LongTermMonitoring.Height"];
				if (cle != null)
					_LongTermMonitoringRect.dim.Height = System.Convert.ToInt32(cle.Value, CultureInfo.InvariantCulture);

				if (_LongTermMonitoringRect.IsEmpty())
				{
					_LongTermMonitoringRect = null;
					return null;
				}
			}

			return _LongTermMonitoringRect;
		}


		/// <summary>
		/// Pairs the name used as the dictionary key and CurrentLanguage value with the culture
		/// name passed to CultureInfo at startup.
		/// </summary>
		public class Language
		{
			public string Name;
			public string Dialect;
			/// <summary>
			/// The second parameter is stored as Dialect; both parameters default to empty strings.
			/// </summary>
			public Language(string _Name = "", string _Id = "")
			{
				Name = _Name;
				Dialect = _Id;
			}

			/// <summary>
			/// True for the fallback created by GetCurrentLanguage and for any listed language that
			/// is itself named Default.
			/// </summary>
			public bool IsDefault()
			{
				return (Name == "Default");
			}
		}

		/// <summary>
		/// Point and Size are structs, so assigning them copies their values rather than sharing
		/// them.
		/// </summary>
		public class BoundBox
		{
			public Point pos;
			public Size dim;
			public BoundBox()
			{
				pos = new Point();
				dim = new Size();
			}
			/// <summary>
			/// Copies the fields, so the new box can change without affecting src; src must not be
			/// null.
			/// </summary>
			public BoundBox(BoundBox src)
			{
				pos = new Point(src.pos.X, src.pos.Y);
				dim = new Size(src.dim.Width, src.dim.Height);
			}

			public BoundBox(Point p, Size s)
			{
				pos = new Point(p.X, p.Y);
				dim = new Size(s.Width, s.Height);
			}

			/// <summary>
			/// Only zero counts as empty. A width of -5 with a height of 10 is not empty, so the
			/// getters would return it.
			/// </summary>
			public bool IsEmpty()
			{
				return ((dim.Width == 0) || (dim.Height == 0));
			}
		}

		/// <summary>
		/// Opened on demand by whichever method needs it first, then shared by all. It holds
		/// unsaved changes between UpdateAppSetting and Save.
		/// </summary>
		private static System.Configuration.Configuration _Configuration = null;

		/// <summary>
		/// Adds the key when absent and otherwise replaces its value. It does not save, and the
		/// caller must already have opened _Configuration.
		/// </summary>
		private static void UpdateAppSetting(string key, string value)
		{
			if (_Configuration.AppSettings.Settings[key] == null)
			{
				_Configuration.AppSettings.Settings.Add(key, value);
			}
			else
			{
				_Configuration.AppSettings.Settings[key].Value = value;
			}
		}

		/// <summary>
		/// Returns an empty string both for a missing key and when the configuration cannot be
		/// opened, so callers cannot tell an absent key from an empty value.
		/// </summary>
		public static string GetGeneralKey(string key)
		{
			if (_Configuration == null)
				if ((_Configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)) == null)
					return "";

			KeyValueConfigurationElement cle = _Configuration.AppSettings.Settings[key];

			if (cle != null)
				return cle.Value;
			else
				return "";
		}

		/// <summary>
		/// Saves on every call and caches nothing; GetGeneralKey reads the shared in-memory
		/// configuration each time, so it sees the new value at once.
		/// </summary>
		public static void SetGeneralKey(string key, string value)
		{
			if (_Configuration == null)
				if ((_Configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)) == null)
					return;

			UpdateAppSetting(key, value);
			_Configuration.Save(ConfigurationSaveMode.Modified);
		}
	}
}
