using System;

namespace LS.Models.Helpdesk
{
    /// <summary>
    /// A ticket type (htbltickettypes). A disabled type may name the type that replaces it.
    /// </summary>
    [Serializable]
    public class TicketType : TranslatedModel
    {
        public int TicketTypeID { get; set; }
        public string Icon { get; set; }
        public string Color { get; set; }
        public bool Enabled { get; set; }
        public int ReplacementID { get; set; }
        public string Initialdescription { get; set; }
        public string Extraticketoptions { get; set; }
        public bool Initialpriority { get; set; }
        public bool Addccusers { get; set; }
        public int Position { get; set; }
        public int DefaultState { get; set; }
        public int DefaultTeam { get; set; }
        public int ModifyAgentTeam { get; set; }
        public int ModifyUserTeam { get; set; }

        public TicketType Clone()
        {
            return (TicketType)CloneTranslated();
        }
    }
}
