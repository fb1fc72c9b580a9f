/*
 * Prepares the user detail page. After the website access check, one service call fills the user's
 * identity, directory and mail-source fields by reference. Edit mode is enabled only behind the
 * add/edit-assets role check, and a query string is built for the tab links.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Controllers;
using LS.Models;

public class user : LS.NoViewStatePage
{
    public DataTable DsAdvanced = new DataTable(), DsBasic = new DataTable();
    public int Tel, HdUserId;
    public bool Editing, ExistsInDatabase, HasOffice365Data, HasExchangeData, IsEnabled, IsLocalUser;
    public string Userdomain, Username, Email, Ou, Upn, Description, Displayname, Title, TabUrlParameters;

    protected void Page_Load(object sender, EventArgs e)
    {
        General.CheckWebsiteAccess();

        WS.Useraspx.Load(sender, e, Page.Header, ref ExistsInDatabase, ref HasOffice365Data, ref HasExchangeData, ref Userdomain, ref Username, ref Email, ref HdUserId, ref Displayname, ref Ou, ref Upn, ref Description, ref IsEnabled, ref Title, ref IsLocalUser);
        
        if (Request["edit"] == "1")
        {
            LS.User.Current().CheckRoleRedirect(Enums.Permission.AddEditAssets);
            Editing = true;
        }

        TabUrlParameters = "?userdomain=" + HttpUtility.UrlEncode(Userdomain) + "&username=" + HttpUtility.UrlEncode(Username) + "&email=" + HttpUtility.UrlEncode(Email) + (Editing ? "&edit=1" : "");
    }
}
