/*
 * Serves a report page: after an Administrator permission check, a shared report loader fills this
 * page's public fields through ref parameters so the page markup can read them.
 */
using System;
using System.Data;
using System.Web;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;

using LS.Controllers;
using LS.Models;
using LS.Enums;

using LS;
using LS.WS;


using System.Web.SessionState;

public partial class ReportInsert : System.Web.UI.Page
{
    #region public properties

    public new string url;
    public string title;
    public string reportname;
    public string dbparams;
    public bool isreadonly;
    public DataTable dschanges;
    public DataTable ScanServers;
    public bool showExport;
    public int licensedAssets;
    /// <summary>
    /// Read from the cache and cast to License when the page object is built, before Page_Load
    /// runs.
    /// </summary>
    public License license = (License)CacheController.GetFromCache(CacheItem.License);
    #endregion

    #region page event

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Administrator);

        // The fields passed by ref can each be overwritten by the loader.
        Reportaspx.Report_Load(sender, e, ref url, ref title, ref reportname, ref dbparams, ref isreadonly, ref dschanges, ref licensedAssets, ref showExport);
    }
    #endregion
}
