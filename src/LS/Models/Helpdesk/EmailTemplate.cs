using System;

namespace LS.Models.Helpdesk
{
    /// <summary>
    /// A helpdesk e-mail template (htblemailtemplates).
    /// </summary>
    [Serializable]
    public class EmailTemplate : CachedModel
    {
        public int TemplateID { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
        public bool Enabled { get; set; }
        public int ReplyType { get; set; }
        public bool AddNoteHistory { get; set; }

        public EmailTemplate Clone()
        {
            return (EmailTemplate)CloneModel();
        }
    }
}
