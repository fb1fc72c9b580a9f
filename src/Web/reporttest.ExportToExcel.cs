/*
 * Page load checks the caller's report permission, reads the "@server" request value into
 * Servername, then passes every report field by reference to a shared loader that fills them in.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class reporttest : LS.NoViewStatePage
{
    public string url;
    public string title;
    public string reportname;
    public string dbparams;
    public bool isreadonly;
    public System.Data.DataTable dschanges;
    public LS.License license = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);
    public int licensedAssets;
    public bool showExportToExcel;
    public string Servername;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ManageReports);

        // This one report value also needs the statistics-report permission, on top of
        // ManageReports.
        if (HttpContext.Current.Request["det"] == "web50scannedlicensekeys")
        {
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.UpdateStatisticsReport);
        }

        HttpContext ctx = HttpContext.Current;
        Servername = ctx.Request["@server"];


        // The fields are only filled here, after the role checks above have run.
        LS.WS.Reportaspx.Report_Load(sender, e, ref url, ref title, ref reportname, ref dbparams, ref isreadonly, ref dschanges, ref licensedAssets, ref showExportToExcel);
    }
}
