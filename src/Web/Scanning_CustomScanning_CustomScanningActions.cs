/*
 * Requires write permission for the page, then hands the load event, with its original sender and
 * arguments, to CF.CustomScanningActions.Load.
 */
using System;
using System.Data.OleDb;
using System.Web.UI;
using System.Data.SqlClient;
using System.Data.OracleClient;
using LS;

using LS.Enums;

public partial class Scanning_CustomScanning_CustomScanningActions : LS.NoViewStatePage
{
    protected System.Web.UI.WebControls.TextBox txtfilename;
    protected System.Web.UI.WebControls.CheckBox fEnabled;
    protected System.Web.UI.WebControls.DropDownList Rrootkey;
    protected System.Web.UI.WebControls.TextBox txtRegpath;
    protected System.Web.UI.WebControls.TextBox txtRegvalue;
    protected System.Web.UI.WebControls.CheckBox REnabled;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The permission check runs before the delegated load, so that load is reached only after
        // this call returns.
        LS.User.Current().CheckRoleRedirect(Permission.PermissionWrite);

        CF.CustomScanningActions.Load(sender, e);
    }
}
