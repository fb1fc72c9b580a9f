using System;
using LS.Controllers.Office365;
using LS.Models.Office365;

/// <summary>
/// Code-behind of the Office 365 tab of user.aspx (User/Tabs/UserOffice365.aspx): the Office 365
/// user of the directory user or e-mail address.
/// </summary>
public class UserOffice365 : LS.NoViewStatePage
{
    /// <summary>
    /// Null when the user has no Office 365 account.
    /// </summary>
    public Office365User Office365UserData;

    protected void Page_Load(object sender, EventArgs e)
    {
        string userdomain = Request["userdomain"];
        string username = Request["username"];
        string email = Request["email"];
        if ((!string.IsNullOrEmpty(userdomain) && !string.IsNullOrEmpty(username)) || !string.IsNullOrEmpty(email))
        {
            Office365UserData = Office365OrganizationController.GetUserData(userdomain, username, email);
        }
    }
}
