/*
 * After the website-access check, clears the role-change notice both in the stored configuration
 * and in the application-wide flag.
 */
using LS;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class WebrolesChanges : NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckUserWebsiteAccess();

        LS.DB.ExecuteNonQuery("UPDATE tsysconfig SET showrolechanges = 0"); 
        Application["showrolechange"] = false;
    }
}
