/*
 * Loads a user's Active Directory address for the address tab. Page_Load reads userdomain,
 * username and email from the request and, when they identify a user, stores the controller's
 * result in the public Address field, which the page's render method reads. Profile and
 * ApplicationInstance cast the current context's objects to typed ones.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using LS.Controllers;
using LS.Models;
using LS.DAL;

public class User_Tabs_Address : LS.NoViewStatePage, IRequiresSessionState
{
    public LS.Models.ActiveDirectory.AdUserAddress Address;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return (global::ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        string userdomain = Request["userdomain"];
        string username = Request["username"];
        string email = Request["email"];

        // A lookup runs when domain and username are both present, or when email is present; with
        // only a domain, Address stays null and the tab shows just its header.
        if ((!String.IsNullOrEmpty(userdomain) && !String.IsNullOrEmpty(username)) || !String.IsNullOrEmpty(email))
        {
            ActiveDirectoryController adc = new ActiveDirectoryController(new ActiveDirectoryRepository());
            this.Address = adc.GetAdUserAddress(userdomain, username, email);
        }
    }
}
