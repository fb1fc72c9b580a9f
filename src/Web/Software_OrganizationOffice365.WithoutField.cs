/*
 * Loads an Office 365 organization for the page, but only when the request carries a tenant id and
 * the cached license grants feature access.
 */
using System;
using System.Web.UI;
using LS;
using LS.Controllers;
using LS.Enums;
using LS.Extensions;
using LS.Models.Office365;

public partial class Software_OrganizationOffice365 {
    protected void Page_Load(object sender, EventArgs e) {
        if(string.IsNullOrEmpty(Request["tenantid"]))
            return;

        License license = (License)CacheController.GetFromCache(CacheItem.License);
        if(!license.HasAccessToFeatures())
            return;

        // Reached only when both checks pass; otherwise Organization is left unchanged.
        Organization = DataConnectionsController.Main.GetOffice365Organization(Request["tenantid"]);
    }
}
