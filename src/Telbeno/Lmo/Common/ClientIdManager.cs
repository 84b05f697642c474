using System.Xml.Linq;

namespace Telbeno.Lmo.Common
{
    /// <summary>
    /// Reads the client id and its display flag from the client data file.
    /// </summary>
    public static class ClientIdManager
    {
        private const string ClientIdNode = "clientid";
        private const string DisplayAttribute = "display";

        /// <summary>
        /// Gets the stored client id.
        /// </summary>
        /// <returns>The client id, or an empty string when none is stored.</returns>
        public static string RetrieveClientIdValue()
        {
            var clientId = ClientIdElement();
            return clientId == null ? string.Empty : (string)clientId.Attribute(Constants.Value) ?? string.Empty;
        }

        /// <summary>
        /// Gets the stored flag that says whether the client id is asked for.
        /// </summary>
        /// <returns>The flag; false when none is stored.</returns>
        public static bool RetrieveClientIdDisplayFlag()
        {
            var clientId = ClientIdElement();
            return clientId != null && ((string)clientId.Attribute(DisplayAttribute)).ToBool();
        }

        private static XElement ClientIdElement()
        {
            return XDocument.Load(TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoUserFolderPath + Constants.CommonClientDataPath).Root.Element(ClientIdNode);
        }
    }
}
