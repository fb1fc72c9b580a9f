using System;

namespace LS.Models.Helpdesk
{
    /// <summary>
    /// A ticket priority (htblpriorities; the id column is "priority").
    /// </summary>
    [Serializable]
    public class Priority : TranslatedModel
    {
        public int PriorityID { get; set; }
        public string Color { get; set; }
        public int Active { get; set; }
        public int SortOrder { get; set; }
        public string CustomBackground { get; set; }
        public string CustomTextColor { get; set; }
        public string CustomHighContrastText { get; set; }

        public Priority Clone()
        {
            return (Priority)CloneTranslated();
        }
    }
}
