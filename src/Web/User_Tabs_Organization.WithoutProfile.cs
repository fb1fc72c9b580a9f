/*
 * Loads the Active Directory organization data of the user named in the request into the public
 * Organization field.
 */
using System;
using LS.Controllers;
using LS.DAL;
using LS.Models.ActiveDirectory;

public partial class User_Tabs_Organization :LS.NoViewStatePage
{
    public AdUserOrganization Organization;

    protected void Page_Load(object sender, EventArgs e)
    {
        var domain = Request["userdomain"];
        var username = Request["username"];
        var emailAddresses = Request["email"];
        // Requires domain together with username, or an email; with neither, no lookup runs and
        // Organization stays null.
        if ( (!string.IsNullOrEmpty(domain) && !string.IsNullOrEmpty(username)) || !string.IsNullOrEmpty(emailAddresses))
        {
            Organization = (new ActiveDirectoryController(new ActiveDirectoryRepository()).GetAdUserOrganization(domain, username, emailAddresses));
        }
    }
}
