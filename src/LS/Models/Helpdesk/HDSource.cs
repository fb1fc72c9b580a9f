using System;

namespace LS.Models.Helpdesk
{
    /// <summary>
    /// Where a ticket came from (htblsource), e.g. e-mail or phone.
    /// </summary>
    [Serializable]
    public class HDSource : TranslatedModel
    {
        public int SourceID { get; set; }
        public string Icon { get; set; }
        public int Position { get; set; }
        public int Hide { get; set; }

        public HDSource Clone()
        {
            return (HDSource)CloneTranslated();
        }
    }
}
