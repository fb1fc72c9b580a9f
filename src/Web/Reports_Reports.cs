using System;
using System.Data;
using System.Web.UI.WebControls;
using LS;

/// <summary>
/// Code-behind of ~/Report/Reports.master: the report's URL parameters, whether the user may
/// edit it, the change lists and the scanning servers that the left menu links to.
/// </summary>
public partial class Reports_Reports
{
    protected ContentPlaceHolder HeadContent;
    protected ContentPlaceHolder MainContent;

    public string url = "";
    public bool isreadonly = true;
    public DataTable dschanges;
    public DataTable ScanServers = new DataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        string title = "";
        string reportname = "";
        string dbparams = "";
        DataTable changes = null;
        int licensedAssets = 0;
        bool showExport = false;
        LS.WS.Reportaspx.Report_Load(sender, e, ref url, ref title, ref reportname, ref dbparams, ref isreadonly, ref changes, ref licensedAssets, ref showExport);
        dschanges = changes != null && changes.Columns.Contains("display") ? changes : null;
        ScanServers = DB.ExecuteDataset("SELECT Servername AS ServerName FROM tsysASServers ORDER BY Servername");
    }
}
