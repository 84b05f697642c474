using System.Xml.Linq;

namespace Telbeno.Lmo.Common
{
    /// <summary>
    /// The citation format chosen in the preferences' defaultformat element.
    /// </summary>
    public class CitationFormat
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CitationFormat"/> class.
        /// </summary>
        /// <param name="defaultFormatElement">The defaultformat element.</param>
        public CitationFormat(XElement defaultFormatElement)
        {
            Value = (string)defaultFormatElement.Attribute(Constants.Value) ?? string.Empty;
        }

        /// <summary>
        /// Gets the citation format.
        /// </summary>
        public string Value { get; private set; }
    }
}
