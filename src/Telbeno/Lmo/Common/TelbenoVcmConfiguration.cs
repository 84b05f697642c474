using System.Xml.Linq;

namespace Telbeno.Lmo.Common
{
    /// <summary>
    /// Loads the configuration document shipped beside the assembly.
    /// </summary>
    public class TelbenoVcmConfiguration
    {
        private const string ConfigFileName = "Configuration.xml";
        private static readonly TelbenoVcmConfiguration _current = new TelbenoVcmConfiguration();

        /// <summary>
        /// Gets the one instance.
        /// </summary>
        public static TelbenoVcmConfiguration Current
        {
            get { return _current; }
        }

        /// <summary>
        /// Loads the configuration file.
        /// </summary>
        /// <returns>The configuration document, whose root is configuration.</returns>
        public XDocument LoadConfigFile()
        {
            return XDocument.Load(TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoFolderPath + ConfigFileName);
        }
    }
}
