using System.Collections.Generic;

namespace LS.Models.WidgetBuilder
{
    /// <summary>
    /// A node of a tree the console prints as nested lists (e.g. a MIB tree): its text, an
    /// optional value (an OID) and its children.
    /// </summary>
    public class DisplayPrintItem
    {
        public DisplayPrintItem()
        {
            Childnodes = new List<DisplayPrintItem>();
            Name = "";
        }

        public string Name { get; set; }
        public string Value { get; set; }
        public List<DisplayPrintItem> Childnodes { get; set; }
    }
}
