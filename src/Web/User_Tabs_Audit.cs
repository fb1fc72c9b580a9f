/*
 * Loads an Active Directory audit of the user named in the request into the public Audit field.
 */
using System;
using LS.Controllers;
using LS.DAL;
using LS.Models.ActiveDirectory;

public partial class User_Tabs_Audit : System.Web.UI.Page
{
    public AdUserAudit Audit;

    protected void Page_Load(object sender, EventArgs e)
    {
        var domain = Request["userdomain"];
        var username = Request["username"];
        var emailAddresses = Request["email"];
        // Needs both domain and username, or an email on its own; with neither, no lookup runs and
        // Audit stays null.
        if ( (!string.IsNullOrEmpty(domain) && !string.IsNullOrEmpty(username)) || !string.IsNullOrEmpty(emailAddresses))
        {
            this.Audit = (new ActiveDirectoryController(new ActiveDirectoryRepository()).GetAdUserAudit(domain, username, emailAddresses));
        }
    }
}
