/*
 * Page that checks the current user against the Administrator permission, then passes the whole
 * load to a shared total-report loader.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using LS;

using LS.WS;


using System.Web.SessionState;

public partial class Totalreport : NoViewStatePage 
{ 

    #region page event

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Administrator);

        TotalReport.Load(sender, e);
    }
    #endregion
}
