/*
 * Loads a user's Active Directory extension attributes for their tab. Page_Load reads userdomain,
 * username and email from the request and, when they identify a user, stores the controller's list
 * in the public Attributes field, which the render method iterates. Profile and
 * ApplicationInstance cast the current context's objects to typed ones.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using LS.Controllers;
using LS.Models;
using LS.DAL;

public class User_Tabs_ExtensionAttributes : LS.NoViewStatePage, IRequiresSessionState
{
    public List<LS.Models.ActiveDirectory.AdProperty> Attributes;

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

        // A lookup runs for a domain with a username, or for an email alone; otherwise Attributes
        // stays null and no rows are rendered.
        if ((!String.IsNullOrEmpty(userdomain) && !String.IsNullOrEmpty(username)) || !String.IsNullOrEmpty(email))
        {
            ActiveDirectoryController adc = new ActiveDirectoryController(new ActiveDirectoryRepository());
            this.Attributes = adc.GetExtensionAttributes(userdomain, username, email);
        }
    }
}
