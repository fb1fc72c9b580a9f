using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS.Controllers;
using LS.Enums;
using LS.Models;

namespace LS.WS
{
    /// <summary>
    /// The widget dashboards (Default.aspx for the assets, helpdesk/Default.aspx for the agents):
    /// the tab shown ("tabID", else the user's first; a new one when he has none), its widgets
    /// (tsysWebTabControls) written as boxes into the page's columns, the widgets of the
    /// dashboard's part (tsysWebControls.Category) to add and the tab's layout template.
    /// </summary>
    public static class Dashboard
    {
        private const int MinimumColumns = 3;

        public static void Init(bool helpdesk, ref int tabID, ref int TemplateID, ref bool isGlobal, ref int NumberOfWidgets, ref string Loadertext,
            RadioButtonList template, DataList listDiv, HtmlGenericControl mainWidgets)
        {
            User user = User.Current();
            HttpRequest request = HttpContext.Current.Request;
            var tabs = new WebTabController();
            DataTable userTabs = tabs.GetTabs(user.UserId, helpdesk);
            int requested;
            DataRow tab = userTabs.Rows.Cast<DataRow>().FirstOrDefault(r => int.TryParse(request["tabID"], out requested) && Convert.ToInt32(r["TabID"]) == requested)
                          ?? userTabs.Rows.Cast<DataRow>().FirstOrDefault();
            tabID = tab != null ? Convert.ToInt32(tab["TabID"]) : tabs.AddTab(user.UserId, Tr.Do("Dashboard"), helpdesk);
            WebTab current = tabs.GetWebTabByTabId(tabID);
            isGlobal = current != null && current.GlobalTabs;
            if (current != null && current.TemplateID > 0)
            {
                TemplateID = current.TemplateID;
            }
            ListItem selected = template.Items.FindByValue(TemplateID.ToString(CultureInfo.InvariantCulture));
            if (selected != null)
            {
                selected.Selected = true;
            }

            DataTable controls = DB.ExecuteDataset("SELECT ControlID, ControlName, Icon FROM tsysWebControls WHERE Category & @category <> 0 ORDER BY ControlName",
                DB.NewDBParameter("@category", (int)(helpdesk ? WidgetCategory.Helpdesk : WidgetCategory.AssetManagement)));
            foreach (DataRow control in controls.Rows)
            {
                control["ControlName"] = Tr.Do(Convert.ToString(control["ControlName"]));
            }
            listDiv.DataSource = controls;
            listDiv.DataBind();

            DataTable widgets = DB.ExecuteDataset(@"SELECT tsysWebTabControls.TabControlID, tsysWebTabControls.ColumnNr, tsysWebTabControls.RowNr, tsysWebControls.ControlName,
            tsysWebControls.Path, tsysWebControls.Icon, tsysWebControls.CanEdit
            FROM tsysWebTabControls INNER JOIN tsysWebControls ON tsysWebControls.ControlID = tsysWebTabControls.ControlID
            WHERE tsysWebTabControls.TabID = @tabId ORDER BY tsysWebTabControls.ColumnNr, tsysWebTabControls.RowNr", DB.NewDBParameter("@tabId", tabID));
            NumberOfWidgets = widgets.Rows.Count;
            int columns = Math.Max(MinimumColumns, widgets.Rows.Cast<DataRow>().Select(w => Convert.ToInt32(w["ColumnNr"])).DefaultIfEmpty(0).Max());
            var html = new StringBuilder();
            var loader = new StringBuilder();
            html.Append("<div class=\"template").Append(TemplateID).Append("\">");
            for (int column = 1; column <= columns; column++)
            {
                html.Append("<div id=\"column").Append(column).Append("\" class=\"column\" xml:lang=\"").Append(column).Append("\">");
                foreach (DataRow widget in widgets.Rows.Cast<DataRow>().Where(w => Convert.ToInt32(w["ColumnNr"]) == column))
                {
                    string id = Convert.ToString(widget["TabControlID"], CultureInfo.InvariantCulture);
                    string icon = Strings.StripLeftSlash(Convert.ToString(widget["Icon"]));
                    html.Append("<div class=\"dragbox drbox\" xml:lang=\"").Append(id).Append("\"><div class=\"box_top\" style=\"padding-left:4px;\"> <div><img id=\"WIcon").Append(id)
                        .Append("\" src=\"").Append(HttpUtility.HtmlAttributeEncode(General.PathPrefix() + icon)).Append("\" style=\"margin-bottom:-4px;\" height=\"16\" width=\"16\"/></div><span id=\"WTitle").Append(id).Append("\"> ")
                        .Append(HttpUtility.HtmlEncode(Tr.Do(Convert.ToString(widget["ControlName"])))).Append(" </span><img class=\"DeleteWidget\" src=\"").Append(General.PathPrefix())
                        .Append("images/close.png\" height=\"16\" width=\"16\" title=\"").Append(Tr.Do("Delete", Tr.TranslationEncoding.Html)).Append("\" onclick=\"DeleteWidget(this)\"/><img class=\"arrow-4\" src=\"")
                        .Append(General.PathPrefix()).Append("images/move.png\" height=\"16\" width=\"16\" title=\"").Append(Tr.Do("Move", Tr.TranslationEncoding.Html)).Append("\"/>");
                    if (Utils.FixDbNull<bool>(widget["CanEdit"]))
                    {
                        html.Append("<img class=\"editb\" src=\"").Append(General.PathPrefix()).Append("images/edit.png\" title=\"").Append(Tr.Do("Edit", Tr.TranslationEncoding.Html)).Append("\" onclick=\"EditWidget(this)\"/>");
                    }
                    html.Append("</div><div id=\"drbox").Append(id).Append("\" class=\"box_main\"><div style=\"text-align:center\"><img src=\"").Append(General.PathPrefix())
                        .Append("images/loading.gif\" width=\"32\" height=\"32\"/></div></div></div>");
                    // The widgets that read their settings as their form's fields get them as Data (WidgetSettings.KeepFormData).
                    string url = General.PathPrefix() + Strings.StripLeftSlash(Convert.ToString(widget["Path"])) + "?tabcontrolid=" + id
                        + "&Data=" + HttpUtility.UrlEncode(LS.Widgets.WidgetSettings.Load(Convert.ToInt32(widget["TabControlID"])).FormData());
                    loader.Append("$('#drbox").Append(id).Append("').load('").Append(HttpUtility.JavaScriptStringEncode(url)).Append("', function () { WidgetLoaded('drbox").Append(id).Append("'); });\r\n");
                }
                html.Append("</div>");
            }
            html.Append("</div>");
            mainWidgets.Controls.Add(new LiteralControl(html.ToString()));
            Loadertext = loader.ToString();
        }
    }
}
