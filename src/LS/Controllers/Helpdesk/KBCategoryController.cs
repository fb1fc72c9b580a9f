using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Enums;
using LS.Models;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    /// <summary>
    /// The knowledge base categories (htblkbcategories) with their team access
    /// (htblkbcategoryteams) and the number of articles in each, cached by id in their order.
    /// </summary>
    public static class KBCategoryController
    {
        internal static object Load()
        {
            Dictionary<int, KBCategory> categories = ModelLoader.Load<KBCategory>(DB.ExecuteDataset("SELECT * FROM htblkbcategories ORDER BY position, name"), "KBCatergoryID=kbcategoryid").ToDictionary(c => c.KBCatergoryID);
            foreach (DataRow row in DB.ExecuteDataset("SELECT kbcategoryid, teamid, editaccess FROM htblkbcategoryteams").Rows)
            {
                KBCategory category;
                if (categories.TryGetValue(Convert.ToInt32(row["kbcategoryid"]), out category))
                {
                    category.TeamAccess[Convert.ToInt32(row["teamid"])] = row["editaccess"] != DBNull.Value && Convert.ToBoolean(row["editaccess"]);
                }
            }
            foreach (DataRow row in DB.ExecuteDataset("SELECT kbcategoryid, COUNT(kbid) AS articles FROM htblknowledgebase GROUP BY kbcategoryid").Rows)
            {
                KBCategory category;
                if (row["kbcategoryid"] != DBNull.Value && categories.TryGetValue(Convert.ToInt32(row["kbcategoryid"]), out category))
                {
                    category.ArticleCount = Convert.ToInt32(row["articles"]);
                }
            }
            return categories;
        }

        public static Dictionary<int, KBCategory> GetClonedCachedKbCategories()
        {
            return HelpdeskCache.Clone<KBCategory>(CacheItem.KbCategories, c => c.Clone());
        }

        /// <summary>
        /// The categories the current user may read, with whether he may also edit their articles
        /// (the pages keep it in Session["kbcategories"]): an agent through his teams
        /// (TeamAccess), every user where UserAccess is set.
        /// </summary>
        public static Dictionary<int, bool> GetUserKbCategories()
        {
            User user = User.Current();
            var teams = new List<int>();
            if (user.IsAgent())
            {
                foreach (DataRow row in DB.ExecuteDataset("SELECT teamid FROM htblagentteam WHERE agentid = @agentid", DB.NewDBParameter("@agentid", user.AgentId)).Rows)
                {
                    teams.Add(Convert.ToInt32(row["teamid"]));
                }
            }
            var categories = new Dictionary<int, bool>();
            foreach (KBCategory category in GetClonedCachedKbCategories().Values)
            {
                foreach (int team in teams)
                {
                    bool edit;
                    if (category.TeamAccess.TryGetValue(team, out edit))
                    {
                        categories[category.KBCatergoryID] = edit || (categories.ContainsKey(category.KBCatergoryID) && categories[category.KBCatergoryID]);
                    }
                }
                if (category.UserAccess && !categories.ContainsKey(category.KBCatergoryID))
                {
                    categories[category.KBCatergoryID] = false;
                }
            }
            return categories;
        }
    }
}
