/*
 * Prepares data for the scan server action page. After an administrator check, Page_Load has
 * ScanningServerActions.Load fill lookup tables, filters, the current scan server and target flags
 * through ref arguments. It then reads the action and type query values, derives two schedule
 * flags from the type, and stores the database's current time. The public fields expose these
 * results.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LS;
using LS.Controllers;
using LS.CF;
using LS.Enums;
using LS.Extensions;
using LS.Models;
using LS.Models.AWS;
using LS.Models.Azure;

public partial class Scanning_ScanningMethods_ScanningServerActions : NoViewStatePage
{
    public string Action;

    public DataTable AssetTypes;
    public DataTable assetGroups;
    public DataTable Reports;
    public DataRow CurrentInformation;
    public DataTable OUFilters;
    public DataTable SiteFilters;
    public AzureFilter ResourceGroupFilter;
    public DataRow CurrentDomainController;
    public List<AwsRegion> AwsRegions;
    public bool ServerHasO365Target = false;
    public bool ServerHasIntuneTarget = false;
    public bool ServerHasAllAwsRegions = false;
    public ScanServer CurrentScanServer;
    public bool IsShowScheduleAll;
    public bool IsShowScheduleRecurring;
    public DataTable AssetExclusionReason;
    public DateTime DatabaseDateTime;

    /// <summary>
    /// Read from the cache when the page instance is created, before Page_Load runs; the cast
    /// assumes the cached item is a License.
    /// </summary>
    public LS.License LsLicense = (LS.License)CacheController.GetFromCache(CacheItem.License);

    protected void Page_Load(object sender, System.EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Administrator);
        ScanningServerActions.Load(ref AssetTypes, ref assetGroups, ref Reports, ref CurrentInformation, ref OUFilters,
            ref SiteFilters, ref CurrentDomainController, ref AwsRegions, ref ServerHasO365Target, ref ServerHasIntuneTarget, ref ServerHasAllAwsRegions, ref ResourceGroupFilter, ref CurrentScanServer, ref AssetExclusionReason);

        Action = Request["action"];

        // Request["type"] is null when absent, which matches none of the codes, so both flags are
        // false.
        IsShowScheduleAll = DoesTypeHaveSchedules(Request["type"]);
        IsShowScheduleRecurring = DoesTypeHaveRecurringSchedules(Request["type"]);

        DatabaseDateTime = GetDatabaseDateTime();
    }

    /// <summary>
    /// Compares the raw string exactly, so "03" or " 3" does not match; 7, 8 and 9 count here but
    /// not as recurring.
    /// </summary>
    private Boolean DoesTypeHaveSchedules(String type)
    {
        return (type == "3"
            || type == "4"
            || type == "5"
            || type == "6"
            || type == "7"
            || type == "8"
            || type == "9"
            || type == "12"
            || type == "13"
            || type == "14"
            || type == "15"
            || type == "16"
            || type == "17"
            || type == "18"
        );
    }
    
    private bool DoesTypeHaveRecurringSchedules(string type)
    {
        return (type == "3"
            || type == "4"
            || type == "5"
            || type == "6"
            || type == "12"
            || type == "13"
            || type == "14"
            || type == "15"
            || type == "16"
            || type == "17"
            || type == "18"
        );
    }
    
    /// <summary>
    /// Public, unlike the two type checks, and simply returns the value of DB.GetDBDate.
    /// </summary>
    public DateTime GetDatabaseDateTime()
    {
        return DB.GetDBDate();
    }
}
