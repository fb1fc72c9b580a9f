using System;
using System.Data;
using System.Globalization;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace LS.Widgets
{
    /// <summary>
    /// The report dashboard widget: one page of the report dashboards configured under
    /// Configuration/Dashboard (ralvorix_dash.pages) with the reports placed on it
    /// (ralvorix_dash.pages_reports) and how often alert reports refresh (configurations: the setting's name, then its value).
    /// </summary>
    public static class DashBoard
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref DropDownList SelectPage, ref DataTable dspages, ref DataTable dsreports, ref int AlertReportRefresh)
        {
            var page = (BaseControl)WidgetForm.Page;
            WidgetForm.Action = page.FormAction;
            WidgetSettings settings = WidgetSettings.ForRequest();
            dspages = DB.ExecuteDataset("SELECT * FROM ralvorix_dash.pages ORDER BY pageid");
            SelectPage.Items.Clear();
            foreach (DataRow row in dspages.Rows)
            {
                string name = dspages.Columns.Contains("Pagename") ? Convert.ToString(row["Pagename"], CultureInfo.InvariantCulture) : Convert.ToString(row["pageid"], CultureInfo.InvariantCulture);
                SelectPage.Items.Add(new ListItem(name, Convert.ToString(row["pageid"], CultureInfo.InvariantCulture)));
            }
            if (page.IsPostBack)
            {
                settings.Set("page", page.Request.Form[SelectPage.UniqueID] ?? "");
                settings.Save();
            }
            ListItem chosen = SelectPage.Items.FindByValue(settings.Get("page"));
            if (chosen != null)
            {
                SelectPage.ClearSelection();
                chosen.Selected = true;
            }
            dsreports = SelectPage.SelectedItem == null
                ? new DataTable()
                : DB.ExecuteDataset("SELECT * FROM ralvorix_dash.pages_reports WHERE pageid = @pageId ORDER BY sortorder", DB.NewDBParameter("@pageId", SelectPage.SelectedValue));
            DataTable refresh = DB.ExecuteDataset("SELECT * FROM configurations WHERE configurationname = 'alertreportrefresh'");
            int seconds;
            AlertReportRefresh = refresh.Rows.Count > 0 && refresh.Columns.Count > 1 && int.TryParse(Convert.ToString(refresh.Rows[0][1], CultureInfo.InvariantCulture), out seconds) ? seconds : 0;
        }
    }
}
