using System.Drawing;

namespace Ralvorix.PassiveScanning.Domain
{
    /// <summary>
    /// Class containing a text and a color to use for UI
    /// </summary>
    public class EntryTextColor
    {
        private string _text;

        /// <summary>
        /// Color is nullable, so an entry can carry text with no color.
        /// </summary>
        private Color? _color;

        public EntryTextColor(string t, Color? c)
        {
            Text = t;
            Color = c;
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public Color? Color
        {
            get { return _color; }
            set { _color = value; }
        }
    }
}
