using System.Xml.Linq;

namespace Telbeno.Lmo.Common
{
    /// <summary>
    /// The search tab chosen in the preferences' search element.
    /// </summary>
    public class Search
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Search"/> class.
        /// </summary>
        /// <param name="searchElement">The search element.</param>
        public Search(XElement searchElement)
        {
            Value = (string)searchElement.Attribute(Constants.Value) ?? string.Empty;
        }

        /// <summary>
        /// Gets the search tab.
        /// </summary>
        public string Value { get; private set; }
    }
}
