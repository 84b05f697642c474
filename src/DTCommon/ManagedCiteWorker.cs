using System.Collections.Generic;

namespace DTCommon
{
    /// <summary>
    /// Reads the parts of a citation out of its cite map.
    /// </summary>
    public abstract class ManagedCiteWorker
    {
        /// <summary>
        /// Splits a cite map into its parts.
        /// </summary>
        /// <param name="citeMap">The cite map.</param>
        /// <param name="ignoreKeyCase">true to look the parts up whatever the case of their names.</param>
        /// <returns>The parts by name.</returns>
        public abstract Dictionary<string, string> decomposeCitrusCite(string citeMap, bool ignoreKeyCase);

        /// <summary>
        /// Gets the link of a citation, with its tab name and pin.
        /// </summary>
        /// <param name="citeMap">The cite map.</param>
        /// <param name="tabName">Set to the tab name, or empty.</param>
        /// <param name="citationPin">Set to the pin, or empty.</param>
        /// <returns>The link, or empty.</returns>
        public abstract string extractXLink(string citeMap, ref string tabName, ref string citationPin);
    }
}
