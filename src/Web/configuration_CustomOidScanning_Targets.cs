/*
 * Builds a targets view for custom OID scanning. The code first checks the Configure_SNMP
 * permission, then reads filter, sort and paging values from the request. It passes that one
 * filter to OIDTargetController to get the target types, a page of targets and their total count,
 * and wraps all of these in View.
 */
using System;
using LS;
using LS.CF;
using LS.Controllers;
using LS.Models.Oid;
using System.Web.UI;

public partial class configuration_CustomOidScanning_Targets : Page
{
    /// <summary>
    /// Null until Page_Load assigns it.
    /// </summary>
    public OidTargetsView View;

    protected void Page_Load(object sender, EventArgs e)
    {
        var context = System.Web.HttpContext.Current;
        // Runs before any request value is parsed or any data is queried.
        LS.User.Current().CheckRoleRedirect(Enums.Permission.Configure_SNMP);

        // A missing numeric value gets its default: 0, or -1 for the enabled and delete-on-rescan
        // filters, and 2 for sort. A non-numeric value makes Convert.ToInt32 throw. If
        // mappingsopen is missing, the split gives a one-element array holding an empty string.
        var filter = new OidTargetsViewFilter
        {
            TargetType = String.IsNullOrEmpty(context.Request["targettypefilter"]) ? 0 : Convert.ToInt32(context.Request["targettypefilter"]),
            Target = context.Request["targetfilter"] ?? "",
            Manufacturer = context.Request["manufacturerfilter"] ?? "",
            Model = context.Request["modelfilter"] ?? "",
            OidFilter = context.Request["oidfilter"] ?? "",
            Enabled = String.IsNullOrEmpty(context.Request["enabledfilter"]) ? -1 : Convert.ToInt32(context.Request["enabledfilter"]),
            Description = context.Request["descriptionfilter"] ?? "",
            DeleteOnRescan = String.IsNullOrEmpty(context.Request["deleteonrescanfilter"]) ? -1 : Convert.ToInt32(context.Request["deleteonrescanfilter"]),
            Sort = String.IsNullOrEmpty(context.Request["sort"]) ? 2 : Convert.ToInt32(context.Request["sort"]),
            Order = context.Request["order"] ?? "ASC",
            Page = String.IsNullOrEmpty(context.Request["page"]) ? 0 : Convert.ToInt32(context.Request["page"]),
            Top = 100,
            Selected = context.Request["selected"] ?? "",
            MappingsOpen = (context.Request["mappingsopen"] ?? "").Split(',')
        };

        var ctrl = new OIDTargetController();
        var targettypes = ctrl.GetOidTargetTypes();
        // The same filter, with Top fixed at 100, drives both the page query and the count.
        var targets = ctrl.GetOidTargets(filter);
        var targetscount = ctrl.GetOidTargetsCount(filter);
        View = new OidTargetsView(targettypes, targets, targetscount, filter);
    }
}
