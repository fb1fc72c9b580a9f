using System.Collections.Generic;

namespace Ralvorix.Scanning.Mac.Model
{
    /// <summary>
    /// One graphics adapter reported by a Mac agent with the displays attached to it.
    /// </summary>
    public class MacDisplayDataType
    {
        public string Name { get; set; }

        public List<MacDisplay> displays { get; set; }
    }
}
