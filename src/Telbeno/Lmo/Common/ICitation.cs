using System.Collections.Generic;
using LN.LMO.Shared.Contracts.Data;

namespace Telbeno.Lmo.Common
{
    /// <summary>
    /// A citation of the document as the citations pane shows it; the add-in hands them in.
    /// </summary>
    public interface ICitation
    {
        string Id { get; }

        string Display { get; }

        string GetCitedDocsFullText { get; }

        string CiteUrl { get; }

        string Link { get; }

        /// <summary>
        /// Gets the start of the citation in the document.
        /// </summary>
        int Start { get; }

        /// <summary>
        /// Gets the signals of the citation; null or empty when it has none.
        /// </summary>
        IList<SignalListData> MultiSignalList { get; }
    }
}
