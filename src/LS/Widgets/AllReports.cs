using System;
using System.Data;
using System.Web.UI.HtmlControls;

namespace LS.Widgets
{
    /// <summary>
    /// The reports widget: all reports with their last counted totals (tsysreports), in a list of
    /// the chosen height; empty when there are none.
    /// </summary>
    public static class AllReports
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref int height, ref DataTable reports, ref bool empty)
        {
            var page = (BaseControl)WidgetForm.Page;
            WidgetForm.Action = page.FormAction;
            WidgetSettings settings = WidgetSettings.ForRequest();
            if (page.IsPostBack)
            {
                settings.Set("height", page.Request.Form["height"] ?? "150");
                settings.Save();
            }
            height = settings.GetInt("height", 150);
            reports = DB.ExecuteDataset("SELECT Reportquery, Reporttitle, ISNULL(total, 0) AS total FROM tsysreports ORDER BY Reporttitle");
            empty = reports.Rows.Count == 0;
        }
    }
}
