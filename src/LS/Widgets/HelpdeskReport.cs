using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace LS.Widgets
{
    /// <summary>
    /// The helpdesk report widget: runs one of the helpdesk reports (HD_Queries with hd = 1; the
    /// report's name is the stored query or view it reads) and shows its first rows (top) in a
    /// list of the chosen height. hasassetid and hasthestate tell the page to link assets and
    /// grey out inactive ones.
    /// </summary>
    public static class HelpdeskReport
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref int count, ref DataTable dschanges, ref string errormessage, ref bool hasassetid,
            ref bool hasthestate, ref string height, ref DataTable result, ref string title, ref DropDownList report, ref TextBox txtheight, ref TextBox txtTop, ref int top)
        {
            var page = (BaseControl)WidgetForm.Page;
            WidgetForm.Action = page.FormAction;
            WidgetSettings settings = WidgetSettings.ForRequest();
            report.DataSource = DB.ExecuteDataset("SELECT Id, ReportName FROM HD_Queries WHERE hd = 1 ORDER BY ReportName");
            report.DataTextField = "ReportName";
            report.DataValueField = "Id";
            report.DataBind();
            if (page.IsPostBack)
            {
                settings.Set("report", page.Request.Form[report.UniqueID] ?? "");
                settings.Set("height", page.Request.Form[txtheight.UniqueID] ?? "");
                settings.Set("limit", page.Request.Form[txtTop.UniqueID] ?? "");
                settings.Save();
            }
            ListItem chosen = report.Items.FindByValue(settings.Get("report"));
            if (chosen != null)
            {
                report.ClearSelection();
                chosen.Selected = true;
            }
            height = settings.Get("height", "250");
            top = settings.GetInt("limit", 10);
            txtheight.Text = height;
            txtTop.Text = top.ToString(CultureInfo.InvariantCulture);
            dschanges = new DataTable();
            result = new DataTable();
            errormessage = "";
            title = Tr.Do("Helpdesk report", Tr.TranslationEncoding.text);
            if (report.SelectedItem == null)
            {
                errormessage = Tr.Do("No report selected");
                return;
            }
            title = report.SelectedItem.Text;
            try
            {
                DataTable rows = WS.Reportaspx.GetReportData(report.SelectedItem.Text, page.Request);
                count = rows.Rows.Count;
                result = rows.Clone();
                foreach (DataRow row in rows.Rows.Cast<DataRow>().Take(top > 0 ? top : int.MaxValue))
                {
                    result.ImportRow(row);
                }
                hasassetid = rows.Columns.Contains("assetid");
                hasthestate = rows.Columns.Contains("thestate");
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "Helpdesk report widget " + report.SelectedItem.Text);
                errormessage = ex.Message;
            }
        }
    }
}
