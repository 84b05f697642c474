using System.Runtime.Serialization;

namespace Dakota.Common.Data
{
    /// <summary>
    /// Results of the Levenshtein comparison of a quote with the case text.
    /// </summary>
    public static class LevStructs
    {
        /// <summary>
        /// Status colour of a citation, or colour of a piece of a compared quote.
        /// </summary>
        [DataContract(Name = "Color")]
        public enum ColorEnum
        {
            [EnumMember]
            NONE,
            [EnumMember]
            GREEN,
            [EnumMember]
            YELLOW,
            [EnumMember]
            RED,
        }

        /// <summary>
        /// A piece of text with its colour.
        /// </summary>
        [DataContract]
        public class ColorCodedResult
        {
            [DataMember]
            public string text;

            [DataMember]
            public ColorEnum color;

            public ColorCodedResult(string text, ColorEnum color)
            {
                this.text = text;
                this.color = color;
            }
        }
    }
}
