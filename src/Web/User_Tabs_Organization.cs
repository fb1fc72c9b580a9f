/*
 * Loads a user's Active Directory organization data for the organization tab. Page_Load reads
 * userdomain, username and email from the request and, when they identify a user, stores the
 * controller's result in the public Organization field, which the render method reads. Profile and
 * ApplicationInstance cast the current context's objects to typed ones.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using LS.Extensions;
using LS.Controllers;
using LS.Models;
using LS.DAL;

public class User_Tabs_Organization : LS.NoViewStatePage, IRequiresSessionState
{
    public LS.Models.ActiveDirectory.AdUserOrganization Organization;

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

        // A lookup runs for a domain with a username, or for an email alone; otherwise
        // Organization stays null, and only the header and the Underlings subpage render.
        if ((!String.IsNullOrEmpty(userdomain) && !String.IsNullOrEmpty(username)) || !String.IsNullOrEmpty(email))
        {
            ActiveDirectoryController adc = new ActiveDirectoryController(new ActiveDirectoryRepository());
            this.Organization = adc.GetAdUserOrganization(userdomain, username, email);
        }
    }
}
