using System.Xml.Linq;

namespace Telbeno.Lmo.Common
{
    /// <summary>
    /// A content type of the configuration.
    /// </summary>
    public class ContentType
    {
        public XElement ContentTypeElement { get; set; }

        public string ContentTypeId { get; set; }

        public string ContentTypeTitle { get; set; }
    }
}
