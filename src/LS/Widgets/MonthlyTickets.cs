using System;
using System.Data;
using System.Globalization;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace LS.Widgets
{
    /// <summary>
    /// The monthly tickets widget: the tickets created in each month of a year, by priority (type
    /// 2), ticket type (3) or source (4); one row per element and month with elementid, name,
    /// icon, month and total. elementtype is the ticket list's filter for the element.
    /// </summary>
    public static class MonthlyTickets
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref DataTable data, ref int minyear, ref int year, ref string title,
            ref DropDownList monthwidgettype, ref DropDownList monthwidgetyear, ref string elementtype)
        {
            var page = (BaseControl)WidgetForm.Page;
            WidgetForm.Action = page.FormAction;
            WidgetSettings settings = WidgetSettings.ForRequest();
            if (page.IsPostBack)
            {
                settings.Set("type", page.Request.Form[monthwidgettype.UniqueID] ?? "2");
                settings.Set("year", page.Request.Form[monthwidgetyear.UniqueID] ?? DateTime.Now.Year.ToString(CultureInfo.InvariantCulture));
                settings.Save();
            }
            monthwidgetyear.Items.Clear();
            for (int y = DateTime.Now.Year; y >= minyear; y--)
            {
                monthwidgetyear.Items.Add(new ListItem(y.ToString(CultureInfo.InvariantCulture), y.ToString(CultureInfo.InvariantCulture)));
            }
            year = settings.GetInt("year", DateTime.Now.Year);
            SelectValue(monthwidgetyear, year.ToString(CultureInfo.InvariantCulture));
            string type = settings.Get("type", "2");
            SelectValue(monthwidgettype, type);
            type = monthwidgettype.SelectedValue;

            string query;
            switch (type)
            {
                case "3":
                    elementtype = "type";
                    query = @"SELECT htblticket.tickettypeid AS elementid, htbltickettypes.typename AS name, htbltickettypes.icon, MONTH(htblticket.date) AS month, COUNT(*) AS total
FROM htblticket INNER JOIN htbltickettypes ON htbltickettypes.tickettypeid = htblticket.tickettypeid
WHERE YEAR(htblticket.date) = @year GROUP BY htblticket.tickettypeid, htbltickettypes.typename, htbltickettypes.icon, MONTH(htblticket.date)
ORDER BY htbltickettypes.typename, htblticket.tickettypeid, month";
                    break;
                case "4":
                    elementtype = "src";
                    query = @"SELECT htblticket.sourceid AS elementid, htblsource.name, htblsource.icon, MONTH(htblticket.date) AS month, COUNT(*) AS total
FROM htblticket INNER JOIN htblsource ON htblsource.sourceid = htblticket.sourceid
WHERE YEAR(htblticket.date) = @year GROUP BY htblticket.sourceid, htblsource.name, htblsource.icon, MONTH(htblticket.date)
ORDER BY htblsource.name, htblticket.sourceid, month";
                    break;
                default:
                    elementtype = "prio";
                    query = @"SELECT htblticket.priority AS elementid, htblpriorities.name, '' AS icon, MONTH(htblticket.date) AS month, COUNT(*) AS total
FROM htblticket INNER JOIN htblpriorities ON htblpriorities.priority = htblticket.priority
WHERE YEAR(htblticket.date) = @year GROUP BY htblticket.priority, htblpriorities.name, htblpriorities.sortorder, MONTH(htblticket.date)
ORDER BY htblpriorities.sortorder, htblticket.priority, month";
                    break;
            }
            data = DB.ExecuteDataset(query, DB.NewDBParameter("@year", year));
            title = Tr.Do("Monthly tickets", Tr.TranslationEncoding.JavaScript) + ": " + Tr.Do(monthwidgettype.SelectedItem == null ? "" : monthwidgettype.SelectedItem.Text, Tr.TranslationEncoding.JavaScript) + " " + year;
        }

        private static void SelectValue(DropDownList list, string value)
        {
            ListItem item = list.Items.FindByValue(value);
            if (item != null)
            {
                list.ClearSelection();
                item.Selected = true;
            }
        }
    }
}
