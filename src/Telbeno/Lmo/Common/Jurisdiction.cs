using System.Collections.ObjectModel;
using System.Xml.Linq;

namespace Telbeno.Lmo.Common
{
    /// <summary>
    /// A jurisdiction of the configuration, with its chosen child jurisdictions.
    /// </summary>
    public class Jurisdiction
    {
        public string Id { get; set; }

        public string Code { get; set; }

        public string HeaderName { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the chosen children; null stands for all of them.
        /// </summary>
        public ObservableCollection<Jurisdiction> Jurisdictions { get; set; }

        public XElement JurisdictionElement { get; set; }

        public string JurisdictionId { get; set; }

        public string JurisdictionTitle { get; set; }
    }
}
