/*
 * Runs the current user's website access check, then has CF.NotificationOptions.Load fill the
 * public category list.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Models.Dto;

public partial class configuration_Notifications_Default : System.Web.UI.Page
{
    public List<NotificationCategory> NotificationCategories;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();
        // The field goes in by ref, so Load can assign a new list to it.
        CF.NotificationOptions.Load(sender, e, ref NotificationCategories);
    }
}
