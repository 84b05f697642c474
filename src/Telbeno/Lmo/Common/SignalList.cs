using System;
using System.Collections.Generic;

namespace Telbeno.Lmo.Common
{
    /// <summary>
    /// The images of the citation signals.
    /// </summary>
    public static class SignalList
    {
        private static readonly Dictionary<string, string> ImageLocations = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Positive", "Images\\positive.png" },
            { "Caution", "Images\\caution.png" },
            { "Warning", "Images\\warning.png" },
            { "Questioned", "Images\\questioned.png" },
            { "Citing", "Images\\citing.png" },
        };

        /// <summary>
        /// Gets the image of a signal, relative to the add-in's folder.
        /// </summary>
        /// <param name="signal">The signal.</param>
        /// <returns>The image path; empty for a neutral or unknown signal.</returns>
        public static string GetImageLocation(string signal)
        {
            string location;
            return signal != null && ImageLocations.TryGetValue(signal, out location) ? location : string.Empty;
        }
    }
}
