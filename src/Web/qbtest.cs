/*
 * Serves a report-editing page: it checks that the user may edit reports, sends older Internet
 * Explorer modes to an outdated-browser page, then fills its public fields through
 * LS.WS.EditReport.Load. The QueryBuilder that Load returns is handed to every query-builder
 * control so they all work on one query.
 */
using System;
using System.Web;
using System.Web.SessionState;
using ActiveQueryBuilder.Core;
using ActiveQueryBuilder.View;
using ActiveQueryBuilder.Web.Server;
using ActiveQueryBuilder.Web.Server.Handlers;
using ActiveQueryBuilder.Web.WebForms;

public partial class qbtest : System.Web.UI.Page, IRequiresSessionState
{
    private const int ExpandAllMetadataTypes = 65534;

    public String Reporttitle, Prevlink, Lastsaved, Lastsavedby;
    public bool ShowTitle=true;
    public QueryBuilder QueryBuilder;
    public String DefaultSql;
    public bool OutdatedBrowser = false;
    public string QbId = "aqb";

    protected void Page_Load(object sender, EventArgs e)
    {
        // The permission check runs before any report data is loaded.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.EditReport);

        String IEBrowserMode = LS.General.GetIEBrowserMode();
        if (IEBrowserMode.Contains("Internet Explorer 10") ||
            IEBrowserMode.Contains("Internet Explorer 9") ||
            IEBrowserMode.Contains("Internet Explorer 8") ||
            IEBrowserMode.Contains("IE7") ||
            IEBrowserMode.Contains("IE6"))
        {
            // Response.Redirect(string) ends the response, so the loading below does not run for
            // these browsers.
            Response.Redirect(LS.General.PathPrefix() + "Report/IEOutdated.aspx");
        }

        // Load must run first because it supplies the QueryBuilder that the controls below are
        // bound to.
        LS.WS.EditReport.Load(sender, e, ref Reporttitle, ref Lastsaved, ref Lastsavedby, ref Prevlink, ref ShowTitle, ref QueryBuilder, ref DefaultSql, ref QbId);

        QueryBuilderControl1.QueryBuilder = QueryBuilder;
        ObjectTreeView1.QueryBuilder = QueryBuilder;
        Canvas1.QueryBuilder = QueryBuilder;
        Grid1.QueryBuilder = QueryBuilder;
        SubQueryNavigationBar1.QueryBuilder = QueryBuilder;
        SqlEditor1.QueryBuilder = QueryBuilder;
        StatusBar1.QueryBuilder = QueryBuilder;

        // Need to show the description of objects in tooltip
        ObjectTreeView1.ShowDescriptionInTooltip = true;

        ObjectTreeView1.DefaultExpandMetadataType = (MetadataType)ExpandAllMetadataTypes;

        ObjectTreeView1.DefaultExpandFolderNodes = true;

        var virtualDirectory = LS.General.PathPrefix();
        // A prefix of just "/" is skipped; for "/app" the handlers get "app".
        if (virtualDirectory.Length > 1)
        {
            BaseHandler.VirtualDirectory = virtualDirectory[0] == '/' ? virtualDirectory.Substring(1) : virtualDirectory;
        }
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
    }
}
