using System.IO;
using System.Xml.Serialization;

namespace Telbeno.Lmo.Common
{
    /// <summary>
    /// The features the signed-in user is entitled to, as stored in the UserEntitlement element.
    /// </summary>
    public class UserEntitlement
    {
        public bool Matters { get; set; }

        public bool LsaFirm { get; set; }

        public bool LPA { get; set; }

        public bool LPAOnly { get; set; }

        public string CustomerId { get; set; }

        /// <summary>
        /// Reads an entitlement from its UserEntitlement element.
        /// </summary>
        /// <param name="xml">The UserEntitlement element.</param>
        /// <returns>The entitlement.</returns>
        public static UserEntitlement CreateInstance(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return (UserEntitlement)new XmlSerializer(typeof(UserEntitlement)).Deserialize(reader);
            }
        }

        /// <summary>
        /// Creates the entitlement used when no user is signed in: no feature.
        /// </summary>
        /// <returns>The entitlement.</returns>
        public static UserEntitlement CreateFeatureDefaultInstance()
        {
            return new UserEntitlement();
        }
    }
}
