using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS;
using LS.Controllers.Helpdesk;
using LS.Models.Helpdesk;

namespace RalvorixKData
{
    /// <summary>
    /// Whether the knowledge base is on and who may use it (the helpdesk setup row,
    /// Application["hdsetup"]: kbenabled, kbagentonly).
    /// </summary>
    public static class Knowledgebase
    {
        public static bool IsKBEnabled()
        {
            return Setting("kbenabled");
        }

        /// <summary>
        /// Agents and knowledge base administrators always; other users unless the knowledge base
        /// is for agents only.
        /// </summary>
        public static bool UserHasAccessToKb(User user)
        {
            return user.IsAgent() || user.IsInRole(LS.Enums.Permission.AllowAccessKnowledgebaseAdmin) || !Setting("kbagentonly");
        }

        public static Dictionary<int, KBCategory> GetKBCategories()
        {
            return KBCategoryController.GetClonedCachedKbCategories();
        }

        private static bool Setting(string column)
        {
            DataTable setup = HttpContext.Current.Application["hdsetup"] as DataTable;
            return setup != null && setup.Rows.Count > 0 && setup.Columns.Contains(column) && Utils.FixDbNull<bool>(setup.Rows[0][column]);
        }
    }
}
