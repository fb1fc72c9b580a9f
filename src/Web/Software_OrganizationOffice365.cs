/*
 * Runs the site access check on each load, then, when the request has a non-empty tenantid,
 * replaces the default organization with that tenant's data.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using LS.Controllers.Office365;
using LS.Models.Office365;

public partial class Software_OrganizationOffice365 : LS.NoViewStatePage
{
    #region Project Objects
    /// <summary>
    /// Stays as this new instance when tenantid is missing or empty.
    /// </summary>
    public Office365Organization Organization = new Office365Organization();
    #endregion

    #region Events
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.General.CheckWebsiteAccess();

        if (!string.IsNullOrEmpty(Request["tenantid"]))
        {
            Organization = Office365OrganizationController.GetAllOrganizationData(Request["tenantid"]);
        }
    }
    #endregion
}
