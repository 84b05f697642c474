using System.Xml.Linq;

namespace Telbeno.Lmo.Common
{
    /// <summary>
    /// Extension methods used on configuration and preference values.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Reads a text as a boolean; anything but true or false (in any case) is false.
        /// </summary>
        /// <param name="value">The text.</param>
        /// <returns>The boolean.</returns>
        public static bool ToBool(this string value)
        {
            bool result;
            return bool.TryParse(value, out result) && result;
        }

        /// <summary>
        /// Compares two elements deeply: names, attributes and content.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="other">The element to compare with; null is never equal.</param>
        /// <returns>true when both are equal.</returns>
        public static bool CompareXElement(this XElement element, XElement other)
        {
            return XNode.DeepEquals(element, other);
        }
    }
}
