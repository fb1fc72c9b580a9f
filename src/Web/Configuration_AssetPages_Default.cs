/*
 * Loads several configuration tables, a state list and the actions folder into public fields of a
 * page. The queries run in field initializers each time a page instance is constructed, and
 * Page_Load then fills Iconlist from that folder.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using LS;
using System.Web.UI.WebControls;

public partial class Configuration_AssetPages_Default : System.Web.UI.Page
{
    public string secret = LS.User.Current().ConfigTableSecret;
    public DataTable Tsysactions = General.DataTableQuery("SELECT * FROM Tsysactions WHERE Sortorder > 0 ORDER BY Sortorder");
    public DataTable Tsysconfig = General.DataTableQuery("SELECT * FROM Tsysconfig");
    public DataTable DsStates = General.DataTableQuery("SELECT State, Statename FROM Tstates ORDER BY State ASC");
    /// <summary>
    /// Resolved during construction, so it needs a current HttpContext; Iconlist stays null until
    /// Page_Load runs.
    /// </summary>
    public System.IO.DirectoryInfo Actiondir = new System.IO.DirectoryInfo(System.Web.HttpContext.Current.Server.MapPath("~/actions/"));
    public System.IO.FileInfo[] Iconlist;
    public DataTable TsysCustomNames = General.DataTableQuery("SELECT * FROM Tsyscustomnames");
    public DataTable Tsysassetlinks = General.DataTableQuery("SELECT * FROM Tsysassetlinks");
    public DataTable CustomFieldTypes = General.DataTableQuery("SELECT * FROM Tsyscustomtypes");
    protected void Page_Load(object sender, EventArgs e)
    {
        //get action icons
        Iconlist = Actiondir.GetFiles();
    }
    public string ConvertChecked(string strvalue)
    {
        // Only the exact string "1" yields "checked"; null, "0" or " 1" all give an empty string.
        return (strvalue == "1") ? "checked" : "";
    }
}
