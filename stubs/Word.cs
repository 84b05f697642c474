// Stand-in for the word processor's object model (Microsoft.Office.Interop.Word): the word
// processor is the host of the add-in and is not here. It holds a document's text, ranges on it,
// the selection and its shading; there is no window to draw or scroll.
using System;

namespace Microsoft.Office.Interop.Word
{
    public enum WdColor
    {
        wdColorAutomatic,
        wdColorYellow,
    }

    public class Application
    {
        public Application()
        {
            ActiveWindow = new Window();
        }

        public Selection Selection { get; internal set; }

        public Window ActiveWindow { get; private set; }
    }

    public class Window
    {
        /// <summary>
        /// Nothing is drawn, so there is nothing to scroll.
        /// </summary>
        public void ScrollIntoView(object obj, bool start)
        {
        }
    }

    public class Document
    {
        public Document(string text)
        {
            Text = text;
            Application = new Application();
        }

        public Application Application { get; private set; }

        /// <summary>
        /// Gets the whole text of the document.
        /// </summary>
        public string Text { get; internal set; }

        public Range Range(int start, int end)
        {
            return new Range(this, start, end);
        }
    }

    public class Range
    {
        private readonly Document document;

        internal Range(Document document, int start, int end)
        {
            if (start < 0 || end < start || end > document.Text.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(end));
            }
            this.document = document;
            Start = start;
            End = end;
        }

        public int Start { get; private set; }

        public int End { get; private set; }

        /// <summary>
        /// Gets or sets the text of the range; setting it replaces that text in the document.
        /// </summary>
        public string Text
        {
            get { return document.Text.Substring(Start, End - Start); }
            set
            {
                document.Text = document.Text.Substring(0, Start) + value + document.Text.Substring(End);
                End = Start + value.Length;
            }
        }

        public void Select()
        {
            document.Application.Selection = new Selection(Start, End);
        }
    }

    public class Selection
    {
        internal Selection(int start, int end)
        {
            Start = start;
            End = end;
            Shading = new Shading();
        }

        public int Start { get; private set; }

        public int End { get; private set; }

        public Shading Shading { get; private set; }
    }

    public class Shading
    {
        public WdColor BackgroundPatternColor { get; set; }
    }
}
