using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Telbeno.Lmo.Common
{
    /// <summary>
    /// Settings of the add-in, read from the settings file shipped beside the assembly, and the
    /// folders it works in.
    /// </summary>
    public class TelbenoConfiguration
    {
        private const string SettingsFileName = "TelbenoSettings.xml";
        private const string UserFolderName = "Telbeno";
        private static TelbenoConfiguration _instance;
        private readonly XDocument _settings;
        private string _userFolderPath;

        private TelbenoConfiguration()
        {
            // CodeBase, not Location: a shadow-copied assembly is loaded away from its data files.
            TelbenoFolderPath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath) + Path.DirectorySeparatorChar;
            _settings = XDocument.Load(TelbenoFolderPath + SettingsFileName);
            Adaptation = (TelbenoAdaptation)Enum.Parse(typeof(TelbenoAdaptation), GetSingleValue("Adaptation"));
        }

        /// <summary>
        /// Gets the one instance.
        /// </summary>
        public static TelbenoConfiguration TelbenoConfigurationInstance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TelbenoConfiguration();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Gets or sets the adaptation; it starts as the Adaptation setting.
        /// </summary>
        public TelbenoAdaptation Adaptation { get; set; }

        /// <summary>
        /// Gets the folder of the assembly and its shipped data files, ending in a separator.
        /// </summary>
        public string TelbenoFolderPath { get; private set; }

        /// <summary>
        /// Gets the user's data folder, ending in a separator. It is created on first use, with
        /// the shipped client data template copied into it when absent.
        /// </summary>
        public string TelbenoUserFolderPath
        {
            get
            {
                if (_userFolderPath == null)
                {
                    var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), UserFolderName) + Path.DirectorySeparatorChar;
                    Directory.CreateDirectory(folder);
                    if (!File.Exists(folder + Constants.CommonClientDataPath))
                    {
                        File.Copy(TelbenoFolderPath + Constants.CommonClientDataPath, folder + Constants.CommonClientDataPath);
                    }
                    _userFolderPath = folder;
                }
                return _userFolderPath;
            }
        }

        /// <summary>
        /// Gets the value of a setting, or null when there is no such setting.
        /// </summary>
        /// <param name="key">The key of the setting.</param>
        /// <returns>The value.</returns>
        public string GetSingleValue(string key)
        {
            var setting = _settings.Root.Elements("setting").FirstOrDefault(element => (string)element.Attribute("key") == key);
            return setting == null ? null : setting.Value;
        }
    }
}
