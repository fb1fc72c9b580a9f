using System;
using System.Collections.Generic;

namespace LS.Models.Helpdesk
{
    /// <summary>
    /// A knowledge base category. UserAccess: helpdesk users may read its articles; TeamAccess:
    /// the agent teams that may read them, with whether the team may also edit them.
    /// </summary>
    [Serializable]
    public class KBCategory : TranslatedModel
    {
        public KBCategory()
        {
            TeamAccess = new Dictionary<int, bool>();
        }

        public int KBCatergoryID { get; set; }
        public string Color { get; set; }
        public bool UserAccess { get; set; }
        public int ArticleCount { get; set; }
        public int Position { get; set; }
        public Dictionary<int, bool> TeamAccess { get; set; }

        public KBCategory Clone()
        {
            var copy = (KBCategory)CloneTranslated();
            copy.TeamAccess = new Dictionary<int, bool>(TeamAccess);
            return copy;
        }
    }
}
