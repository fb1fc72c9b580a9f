/*
 * Loads the dashboard's page list, its report pages and a handful of configuration settings into
 * three public DataTables on every request. All queries run between connopen and connclose.
 * createcontrol separately builds the list-item markup for one dashboard page entry.
 */
using System;
using System.Data;
using System.Linq;
using System.Web.UI.HtmlControls;

public partial class configuration_Dashboard_Default : System.Web.UI.Page
{
    public DataTable Reportpages;
    public DataTable Pages;
    /// <summary>
    /// Holds exactly one row whose four columns come from matching configuration names; a column
    /// with no matching row stays DBNull.
    /// </summary>
    public DataTable Advancedsettings;
    protected void Page_Load(object sender, EventArgs e)
    {
            // These three settings together keep browsers and proxies from caching the page, so
            // each visit shows current data.
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;

        LS.Datafunctions.connopen();
            string query = "select * from ralvorix_dash.pages order by pageid";
            DataSet queryResult = LS.Datafunctions.GetSqlDS(query);
            // Clone copies only the column schema, so rows are added one by one from their
            // ItemArray values.
            Pages = queryResult.Tables[0].Clone();

            foreach (DataRow r in queryResult.Tables[0].Rows)
                Pages.Rows.Add(r.ItemArray);

            // Detaches the copied-from table before queryResult is reassigned to the next query's
            // result.
            queryResult.Tables.RemoveAt(0);
            query = "select * from ralvorix_dash.pages_reports order by sortorder";
            queryResult = LS.Datafunctions.GetSqlDS(query);

            Reportpages = queryResult.Tables[0].Clone();
            foreach (DataRow r in queryResult.Tables[0].Rows)
                Reportpages.Rows.Add(r.ItemArray);

            queryResult.Tables.RemoveAt(0);
            Advancedsettings = new DataTable();
            Advancedsettings.Columns.Add("Reportrefresh");
            Advancedsettings.Columns.Add("AlertReportRefresh");
            Advancedsettings.Columns.Add("assetdashboard", typeof(bool));
            Advancedsettings.Columns.Add("ad_refresh_timer");
            // The reportfilter rows are returned too, but the switch below has no case for them,
            // so they are ignored.
            DataSet Ds = LS.Datafunctions.GetSqlDS("Select * from configurations where configurationname like 'reportfilter%' or configurationname = 'alertreportrefresh' or configurationname = 'assetdashboard' or configurationname = 'ad_refresh_timer' or configurationname = 'reportrefresh'");
            if (Ds.Tables.Count > 0)
            {
                // One row collects every setting; if a name appears twice, the later value
                // overwrites the earlier.
                DataRow row = Advancedsettings.NewRow();

                foreach (DataRow r in Ds.Tables[0].Rows)
                {
                    // Column 0 is read as the setting name and column 1 as its value, by position.
                    // Matching is case-sensitive, so other casings fall through.
                    switch (r[0].ToString())
                    {
                    case "ad_refresh_timer":
                            row["ad_refresh_timer"] = r[1].ToString();
                            break;

                    case "reportrefresh":
                            row["Reportrefresh"] = r[1].ToString();
                            break;
                        case "alertreportrefresh":
                            row["AlertReportRefresh"] = r[1].ToString();
                            break;
                        case "assetdashboard":
                            // bool.Parse accepts only "true" or "false" (any case, surrounding
                            // whitespace allowed); other stored text throws here, before connclose
                            // runs.
                            row["assetdashboard"] = bool.Parse(r[1].ToString());
                            break;

                    }


                }
                Advancedsettings.Rows.Add(row);
            }
        LS.Datafunctions.connclose();
    }

    /// <summary>
    /// Does nothing unless actclass is exactly "enabled"; in that case not even the li is added to
    /// body.
    /// </summary>
    public void createcontrol(HtmlGenericControl body, string text, string href, string id, string title, string actclass)
    {

        HtmlGenericControl listitem = (new HtmlGenericControl("li") { ID = id });

        HtmlGenericControl button;

        if (actclass == "enabled")
        {

            body.Controls.Add(listitem);
            // The first anchor shows the page text and has no href.
            button = (new HtmlGenericControl("a"));
            button.Attributes.Add("rel", "dashboardtable");
            button.Attributes.Add("id", id + "_");
            button.Attributes.Add("title", "Click to edit this page");
            button.Attributes.Add("class", " ");

            button.InnerText = text;
            listitem.Controls.Add(button);

            // The second anchor links to href and wraps an "Activity color" label plus a div for
            // the colour selector.
            button = (new HtmlGenericControl("a"));
            button.Attributes.Add("href", href);
            button.Attributes.Add("rel", "dashboardtable");
            button.Attributes.Add("title", title);
            button.Attributes.Add("class", "AddForm");
            listitem.Controls.Add(button);

            HtmlGenericControl bractcolorl = new HtmlGenericControl("span");
            bractcolorl.InnerText = "Activity color";
            button.Controls.Add(bractcolorl);

            HtmlGenericControl bractcolor = new HtmlGenericControl("div");
            bractcolor.ID = id + "_";
            bractcolor.Attributes.Add("class", "activitySelect");
            button.Controls.Add(bractcolor);

            // The third anchor is the delete action, shown as an icon image.
            button = (new HtmlGenericControl("a"));
            button.Attributes.Add("href", "#");
            button.Attributes.Add("rel", "deltsyspages");
            button.Attributes.Add("class", "table-action-deletelink");

            listitem.Controls.Add(button);
            HtmlGenericControl img = new HtmlGenericControl("img");
            img.Attributes.Add("src", "../../images/delete16.png");
            button.Controls.Add(img);

            HtmlGenericControl dropdown = new HtmlGenericControl("div");
            dropdown.ID = id + "_";
            listitem.Controls.Add(dropdown);
        }
    }
}
