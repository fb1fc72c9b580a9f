using System;

namespace LS.Models.Helpdesk
{
    /// <summary>
    /// A custom ticket field (htblcustomfields; the id column is "fieldid"). Data holds the
    /// field's choices; a linked field is only shown through the ticket types it belongs to.
    /// </summary>
    [Serializable]
    public class HDCustomField : TranslatedModel
    {
        public int HDCustomFieldID { get; set; }
        public int Type { get; set; }
        public string LabelText { get; set; }
        public string Data { get; set; }
        public bool Linked { get; set; }

        /// <summary>The ticket whose value the field is written with (GetTicketCustomFields); 0 for a new ticket.</summary>
        public int TicketID { get; set; }

        public HDCustomField Clone()
        {
            return (HDCustomField)CloneTranslated();
        }
    }
}
