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
        /// <summary>
        /// How the new ticket form asks for the description (1: required, 3: not asked).
        /// </summary>
        public int Initialdescription { get; set; }
        /// <summary>
        /// Who gets the extra ticket options (1: everyone, 2: agents, 3: nobody).
        /// </summary>
        public int Extraticketoptions { get; set; }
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
