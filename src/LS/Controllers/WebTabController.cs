using System;
using System.Data;
using System.Globalization;
using LS.DAL;
using LS.Models;

namespace LS.Controllers
{
    /// <summary>
    /// The dashboard tabs (tsysWebTabs).
    /// </summary>
    public class WebTabController
    {
        private const string TabSelect = "SELECT TabID, TabName, UserID, GlobalTabs, Helpdesk, Sortorder, TemplateID FROM tsysWebTabs";

        public WebTab GetWebTabByTabId(int tabId)
        {
            DataTable data = DB.ExecuteDataset(TabSelect + " WHERE TabID = @tabId", DB.NewDBParameter("@tabId", tabId));
            return data.Rows.Count == 0 ? null : ToWebTab(data.Rows[0]);
        }

        /// <summary>
        /// The tabs a user sees on a dashboard (helpdesk or assets): the global tabs and the
        /// user's own, in their order.
        /// </summary>
        public DataTable GetTabs(int userId, bool helpdesk)
        {
            return DB.ExecuteDataset(TabSelect + " WHERE (GlobalTabs = 1 OR UserID = @userId) AND Helpdesk = @helpdesk ORDER BY Sortorder, TabID",
                DB.NewDBParameter("@userId", userId), DB.NewDBParameter("@helpdesk", helpdesk));
        }

        public void UpdateWebTabName(int tabId, string name)
        {
            DB.ExecuteNonQuery("UPDATE tsysWebTabs SET TabName = @name WHERE TabID = @tabId", DB.NewDBParameter("@name", name), DB.NewDBParameter("@tabId", tabId));
        }

        /// <summary>
        /// The highest sort order of the global tabs (0 when there are none).
        /// </summary>
        public int GetSortOrderOfLastGlobalTab()
        {
            object last = DB.ExecuteScalar("SELECT MAX(Sortorder) FROM tsysWebTabs WHERE GlobalTabs = 1");
            return last == null || last == DBNull.Value ? 0 : Convert.ToInt32(last, CultureInfo.InvariantCulture);
        }

        public void SetGlobalAndSortOrderOfTab(int tabId, bool isGlobal, int sortOrder)
        {
            DB.ExecuteNonQuery("UPDATE tsysWebTabs SET GlobalTabs = @global, Sortorder = @sortorder WHERE TabID = @tabId",
                DB.NewDBParameter("@global", isGlobal), DB.NewDBParameter("@sortorder", sortOrder), DB.NewDBParameter("@tabId", tabId));
        }

        /// <summary>
        /// Adds a tab for the user after its other tabs; returns the new tab's id.
        /// </summary>
        public int AddTab(int userId, string name, bool helpdesk)
        {
            object id = DB.ExecuteScalar(@"INSERT INTO tsysWebTabs (TabName, UserID, GlobalTabs, Helpdesk, Sortorder, TemplateID)
VALUES (@name, @userId, 0, @helpdesk, (SELECT ISNULL(MAX(Sortorder), 0) + 1 FROM tsysWebTabs WHERE UserID = @userId OR GlobalTabs = 1), 1);
SELECT CAST(SCOPE_IDENTITY() AS int)", DB.NewDBParameter("@name", name), DB.NewDBParameter("@userId", userId), DB.NewDBParameter("@helpdesk", helpdesk));
            return id == null || id == DBNull.Value ? 0 : Convert.ToInt32(id, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Deletes a tab and the widgets on it.
        /// </summary>
        public void DeleteTab(int tabId)
        {
            DB.ExecuteNonQuery("DELETE FROM tsysWebTabControls WHERE TabID = @tabId; DELETE FROM tsysWebTabs WHERE TabID = @tabId", DB.NewDBParameter("@tabId", tabId));
        }

        public void SetSortOrder(int tabId, int sortOrder)
        {
            DB.ExecuteNonQuery("UPDATE tsysWebTabs SET Sortorder = @sortorder WHERE TabID = @tabId", DB.NewDBParameter("@sortorder", sortOrder), DB.NewDBParameter("@tabId", tabId));
        }

        public void SetTemplate(int tabId, int templateId)
        {
            DB.ExecuteNonQuery("UPDATE tsysWebTabs SET TemplateID = @template WHERE TabID = @tabId", DB.NewDBParameter("@template", templateId), DB.NewDBParameter("@tabId", tabId));
        }

        private static WebTab ToWebTab(DataRow row)
        {
            return new WebTab
            {
                TabID = row.Value<int>("TabID"),
                TabName = row.Value<string>("TabName"),
                UserID = row.Value<int>("UserID"),
                GlobalTabs = row.Value<bool>("GlobalTabs"),
                Helpdesk = row.Value<bool>("Helpdesk"),
                Sortorder = row.Value<int>("Sortorder"),
                TemplateID = row.Value<int>("TemplateID")
            };
        }
    }
}
