using System;

namespace LS.Models.Helpdesk
{
    /// <summary>
    /// A field that a ticket type can show (htblcustomfields) with the type's settings for it
    /// (htbltickettypecustomfield): Mandatory and ReadOnly take the values of
    /// General.TicketTypeSettings (0 no, 1 yes, 2 agents only, 3 users only).
    /// </summary>
    [Serializable]
    public class TypeField : CachedModel
    {
        public int FieldID { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
        public int Mandatory { get; set; }
        public int ReadOnly { get; set; }
        public string HelpTag { get; set; }
    }
}
