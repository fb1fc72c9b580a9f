using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using LS.Controllers;
using LS.Enums;
using LS.Models;
using LS.WS.Exclude;

namespace LS.WS
{
    /// <summary>
    /// The dashboard's AJAX calls (WidgetHandler.ashx): widgets placed on a tab
    /// (tsysWebTabControls: the widget, its column and row, its settings) and the tabs themselves.
    /// The widgets to choose from are tsysWebControls (name, page, icon, whether it has
    /// settings). A global tab is changed only by users with the GlobalTabs permission.
    /// </summary>
    public static class WidgetHandler
    {
        private static readonly WebTabController _tabs = new WebTabController();

        /// <summary>
        /// Puts widget ID on tab tabID in column; writes "id|title|icon|editable|url" of the new
        /// widget, "nopermissions" or "error".
        /// </summary>
        public static void GetWidgets(HttpContext context)
        {
            int controlId;
            int tabId;
            int column;
            if (!int.TryParse(context.Request["ID"], out controlId) || !int.TryParse(context.Request["tabID"], out tabId))
            {
                context.Response.Write("error");
                return;
            }
            int.TryParse(context.Request["column"], out column);
            if (!MayChange(tabId))
            {
                context.Response.Write("nopermissions");
                return;
            }
            DataTable control = DB.ExecuteDataset("SELECT ControlID, ControlName, Path, Icon, CanEdit FROM tsysWebControls WHERE ControlID = @id", DB.NewDBParameter("@id", controlId));
            if (control.Rows.Count == 0)
            {
                context.Response.Write("error");
                return;
            }
            object id = DB.ExecuteScalar(@"INSERT INTO tsysWebTabControls (TabID, ControlID, ColumnNr, RowNr, Settings)
VALUES (@tabId, @controlId, @column, (SELECT ISNULL(MAX(RowNr), 0) + 1 FROM tsysWebTabControls WHERE TabID = @tabId AND ColumnNr = @column), '');
SELECT CAST(SCOPE_IDENTITY() AS int)", DB.NewDBParameter("@tabId", tabId), DB.NewDBParameter("@controlId", controlId), DB.NewDBParameter("@column", column));
            if (id == null || id == DBNull.Value)
            {
                context.Response.Write("error");
                return;
            }
            DataRow row = control.Rows[0];
            context.Response.Write(string.Join("|", Convert.ToString(id, CultureInfo.InvariantCulture), Tr.Do(Convert.ToString(row["ControlName"], CultureInfo.InvariantCulture)),
                Convert.ToString(row["Icon"], CultureInfo.InvariantCulture), Convert.ToBoolean(row["CanEdit"], CultureInfo.InvariantCulture) ? "true" : "false",
                General.PathPrefix() + Strings.StripLeftSlash(Convert.ToString(row["Path"], CultureInfo.InvariantCulture))));
        }

        /// <summary>
        /// Removes widget ID (a TabControlID) from its tab.
        /// </summary>
        public static void DeleteWidgets(HttpContext context)
        {
            int id;
            if (!int.TryParse(context.Request["ID"], out id) || !MayChange(TabOfWidget(id)))
            {
                context.Response.Write("nopermissions");
                return;
            }
            DB.ExecuteNonQuery("DELETE FROM tsysWebTabControls WHERE TabControlID = @id", DB.NewDBParameter("@id", id));
        }

        /// <summary>
        /// Moves widget ID to the given column and row.
        /// </summary>
        public static void Sort(HttpContext context)
        {
            int id;
            int row;
            int column;
            if (!int.TryParse(context.Request["ID"], out id) || !int.TryParse(context.Request["row"], out row) || !int.TryParse(context.Request["column"], out column) || !MayChange(TabOfWidget(id)))
            {
                return;
            }
            DB.ExecuteNonQuery("UPDATE tsysWebTabControls SET ColumnNr = @column, RowNr = @row WHERE TabControlID = @id",
                DB.NewDBParameter("@column", column), DB.NewDBParameter("@row", row), DB.NewDBParameter("@id", id));
        }

        /// <summary>
        /// Adds a tab named "tabname" to the user's dashboard (the helpdesk dashboard with
        /// helpdesk=1); writes the new tab's id.
        /// </summary>
        public static void AddTabs(HttpContext context)
        {
            string name = (context.Request["tabname"] ?? "").Trim();
            if (name == "")
            {
                name = Tr.Do("New tab");
            }
            int tabId = _tabs.AddTab(User.Current().UserId, name, context.Request["helpdesk"] == "1");
            context.Response.Write(tabId.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Sets the column layout (template) of tab tabID.
        /// </summary>
        public static void SaveTemplate(HttpContext context)
        {
            int tabId;
            int template;
            if (int.TryParse(context.Request["tabID"], out tabId) && int.TryParse(context.Request["template"], out template) && MayChange(tabId))
            {
                _tabs.SetTemplate(tabId, template);
            }
        }

        /// <summary>
        /// Deletes tab ID (or tabID) unless it is the user's last tab ("0" is written then); writes the id of
        /// the tab to show next.
        /// </summary>
        public static void DeleteTabs(HttpContext context)
        {
            int tabId;
            // ID is the tab element's own id (xml:lang); the Edit Tab dialog's button has none and names the tab as tabID.
            if (!(int.TryParse(context.Request["ID"], out tabId) || int.TryParse(context.Request["tabID"], out tabId)) || !MayChange(tabId))
            {
                context.Response.Write("0");
                return;
            }
            WebTab tab = _tabs.GetWebTabByTabId(tabId);
            DataTable tabs = _tabs.GetTabs(User.Current().UserId, tab != null && tab.Helpdesk);
            if (tab == null || tabs.Rows.Count <= 1)
            {
                context.Response.Write("0");
                return;
            }
            _tabs.DeleteTab(tabId);
            DataRow next = tabs.Rows.Cast<DataRow>().First(r => Convert.ToInt32(r["TabID"], CultureInfo.InvariantCulture) != tabId);
            context.Response.Write(Convert.ToString(next["TabID"], CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Stores the tab order "order" (tab ids separated by commas); writes a JSON reply.
        /// </summary>
        public static void ChangeTabOrder(HttpContext context)
        {
            var result = new JsReturnObject();
            string[] ids = (context.Request["order"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int position = 0; position < ids.Length; position++)
            {
                int tabId;
                if (!int.TryParse(ids[position], out tabId))
                {
                    continue;
                }
                if (!MayChange(tabId))
                {
                    result.Error = true;
                    result.Emsg = Tr.Do("You are not allowed to move shared tabs.");
                    break;
                }
                _tabs.SetSortOrder(tabId, position + 1);
            }
            context.Response.Write(result.GetJson());
        }

        private static int TabOfWidget(int tabControlId)
        {
            object tabId = DB.ExecuteScalar("SELECT TabID FROM tsysWebTabControls WHERE TabControlID = @id", DB.NewDBParameter("@id", tabControlId));
            return tabId == null || tabId == DBNull.Value ? 0 : Convert.ToInt32(tabId, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Whether the user may change the tab: an own tab, or a global tab with the GlobalTabs
        /// permission.
        /// </summary>
        private static bool MayChange(int tabId)
        {
            WebTab tab = _tabs.GetWebTabByTabId(tabId);
            if (tab == null)
            {
                return false;
            }
            return tab.GlobalTabs ? User.Current().IsInRole(Permission.GlobalTabs) : tab.UserID == User.Current().UserId;
        }
    }
}
