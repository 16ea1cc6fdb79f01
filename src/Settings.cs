namespace NorvoLix
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.IO;
using System.Windows.Forms;


    /// <summary>
    /// Static key-value store backed by Settings\Settings.xml in the process's current working
    /// directory.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Internal collection for saving settings (key-value pair)
        /// </summary>
        private static Dictionary<string, string> _Map;

        /// <summary>
        /// A key to represent if the settings collection is updated 
        /// </summary>
        private static bool _Updated;

        /// <summary>
        /// Loads the application settings from file (startup_Directory+"Settings\Settings.xml") 
        /// </summary>
        public static void Load()
        {
            // Load replaces the whole map, so values set with Set and not yet saved are lost.
            _Map = new Dictionary<string, string>();

            string filename = Path.Combine(Directory.GetCurrentDirectory(), "Settings", "Settings.xml");

            var doc = new XmlDocument();

            // If the file is missing or malformed, the exception is swallowed and the map stays
            // empty, so Get returns "" for every key.
            try
            {
                doc.Load(filename);

                XmlNode root = doc.SelectSingleNode("Settings");

                if (root != null)
                {
                    foreach (XmlNode node in root.ChildNodes)
                    {
                        // Only "add" elements that have both a key and a value are kept. When a
                        // key appears twice, the later value wins.
                        if (node.Name == "add")
                        {
                            var nodeKey = node.Attributes["key"];
                            var nodeValue = node.Attributes["value"];

                            if (nodeKey != null && nodeValue != null)
                            {
                                if (_Map.ContainsKey(nodeKey.Value))
                                {
                                    _Map[nodeKey.Value] = nodeValue.Value;
                                }
                                else
                                {
                                    _Map.Add(nodeKey.Value, nodeValue.Value);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Save the application settings in file (startup_Directory/settings/settings.xml) if there are changes.
        /// </summary>
        public static void Save()
        {
            // Nothing is written unless Set was called since the last successful Save.
            if (!_Updated)
            {
                return;
            }

            // The whole map overwrites the file.
            string filename = Path.Combine(Directory.GetCurrentDirectory(), "Settings", "Settings.xml");

            var doc = new XmlDocument();

            try
            {
                XmlNode root = doc.CreateNode(XmlNodeType.Element, "Settings", null);
                doc.AppendChild(root);

                foreach (var item in _Map)
                {
                    XmlNode node = doc.CreateNode(XmlNodeType.Element, "add", null);
                    XmlAttribute att = doc.CreateAttribute("key");
                    att.Value = item.Key;
                    node.Attributes.Append(att);

                    XmlAttribute att1 = doc.CreateAttribute("value");
                    att1.Value = item.Value;
                    node.Attributes.Append(att1);
                    root.AppendChild(node);
                }

                doc.Save(filename);
                // _Updated is cleared only after a successful write. After a failure it stays set,
                // and the next Save tries again.
                _Updated = false;
            }
            catch (System.Exception ex)
            {
                // The caller goes on as if saved, so the user is told that the changes are not kept.
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Gets the value of setting, none checks are made. If a setting does not exist, an empty string is returned.
        /// </summary>
        /// <param name="key">The setting key to retrieve the value.</param>
        /// <returns></returns>
        public static string Get(string key, bool reload = false)
        {
            if (reload)
            {
                // Reloading drops any values set and not yet saved.
                NorvoLix.Settings.Load();
            }

            // A missing key, and a call before Load, both return "", which cannot be told apart
            // from a stored empty value.
            if (_Map == null)
            {
                return "";
            }

            if (!_Map.ContainsKey(key))
            {
                return "";
            }


            return _Map[key];
        }

        /// <summary>
        /// Sets the specified value to the setting key
        /// </summary>
        /// <param name="key">The setting key to set</param>
        /// <param name="value">The value</param>
        public static void Set(string key, string value)
        {
            // Set works before Load. A later Load replaces these values.
            if (_Map == null)
            {
                _Map = new Dictionary<string, string>();
            }

            if (!_Map.ContainsKey(key))
            {
                _Map.Add(key, value);
            }
            else
            {
                _Map[key] = value;
            }
            _Updated = true;
        }




    }



    /// <summary>
    /// ComboBox shows ToString, so it displays Text while Value holds the number the code works
    /// with.
    /// </summary>
    public class ComboboxItem
    {
        public string Text { get; set; }
        public int Value { get; set; }

        public ComboboxItem(string text, int value)
        {
            Text = text;
            Value = value;
        }

        public ComboboxItem() : this("", 0) { }

        public override string ToString()
        {
            return Text;
        }
    }
}
