using System;
using System.Collections.Generic;
using System.Linq;
using LS;
using LS.Controllers;
using LS.Controllers.ChromeOs;
using LS.DAL;
using LS.Enums;

/// <summary>
/// Code-behind of ~/Asset/ChromeOs/ConfigListView.aspx: a list of Chrome OS records of an asset
/// (assetid) chosen by subdet: its recent users ("chromeosrecentusers"), volumes
/// ("chromeosvolumes") or daily active times ("chromeosactivetimes").
/// </summary>
public class Asset_ChromeOs_ConfigDataTableView : LS.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState
{
    public License Licence;
    public List<object> DataList = new List<object>();

    /// <summary>
    /// The columns shown: property name (or "user" for the linked user) and header.
    /// </summary>
    public Dictionary<string, string> ShownColumns = new Dictionary<string, string>();

    /// <summary>
    /// The columns shown as memory sizes (values in bytes).
    /// </summary>
    public List<string> MemoryColumns = new List<string>();
    public string ImagePath;

    protected void Page_Load(object sender, EventArgs e)
    {
        Licence = (License)CacheController.GetFromCache(CacheItem.License);

        int assetId = int.Parse(Request["assetid"]);
        var chromeOsController = new ChromeOsController(new ChromeOsRepository());
        switch (Strings.LCase(Request["subdet"]))
        {
            case "chromeosrecentusers":
                DataList = chromeOsController.GetRecentUsersByAssetId(assetId).Cast<object>().ToList();
                ShownColumns.Add("user", "User");
                ShownColumns.Add("type", "Type");
                ShownColumns.Add("lastchanged", "Last changed");
                ImagePath = General.GetImagePath("user.png");
                break;
            case "chromeosvolumes":
                DataList = chromeOsController.GetVolumesByAssetId(assetId).Cast<object>().ToList();
                ShownColumns.Add("volumeid", "Volume");
                ShownColumns.Add("storagetotal", "Total");
                ShownColumns.Add("storagefree", "Free");
                ShownColumns.Add("lastchanged", "Last changed");
                MemoryColumns.Add("storagetotal");
                MemoryColumns.Add("storagefree");
                ImagePath = General.GetImagePath("diskpartition.png");
                break;
            case "chromeosactivetimes":
                DataList = chromeOsController.GetActiveTimeRangesByAssetId(assetId).Cast<object>().ToList();
                ShownColumns.Add("date", "Date");
                ShownColumns.Add("activetime", "Active time");
                ImagePath = General.GetImagePath("event.png");
                break;
        }
    }
}
