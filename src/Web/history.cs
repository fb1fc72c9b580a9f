using System;
using System.Data;
using LS;
using LS.Enums;

/// <summary>
/// Code-behind of ~/Report/history.aspx: the configuration changes of all Windows assets,
/// newest first, a page (reclength rows) from row start on. Each row is one change of an
/// asset's history tables: the item says which table, the trackercode which of its rows.
/// </summary>
public class history : LS.NoViewStatePage
{
    private const string HistoryQuery = @"SELECT h.AssetID AS assetid, h.item, h.trackercode, h.lastchanged, DATEADD(hour, DATEDIFF(hour, 0, h.lastchanged), 0) AS byhour, tblAssets.AssetName AS Assetname, ISNULL(tblAssets.fqdn, '') AS fqdn,
    tsysAssetTypes.AssetTypeIcon16 AS compimage
FROM (
    SELECT AssetID, 'software' AS item, Trackercode AS trackercode, lastchanged FROM tblSoftwareHist
    UNION ALL SELECT AssetID, 'usersingroup', trackercode, lastchanged FROM tblUsersInGroupHist
    UNION ALL SELECT AssetID, 'quickfixengineering', Trackercode, lastchanged FROM tblQuickFixEngineeringHist
    UNION ALL SELECT AssetID, 'autorun', Trackercode, Lastchanged FROM tblAutorunHist
    UNION ALL SELECT AssetID, 'groups', Trackercode, Lastchanged FROM tblGroupsHist
    UNION ALL SELECT AssetID, 'shares', Trackercode, Lastchanged FROM tblSharesHist
    UNION ALL SELECT AssetID, 'ieactivex', trackercode, lastchanged FROM tblIEActivexHist
    UNION ALL SELECT AssetID, 'iebars', trackercode, lastchanged FROM tblIEBarsHist
    UNION ALL SELECT AssetID, 'iebho', trackercode, lastchanged FROM tblIEBHOHist
    UNION ALL SELECT AssetID, 'ieextensions', trackercode, lastchanged FROM tblIEExtensionsHist
    UNION ALL SELECT AssetID, 'idecontroller', trackercode, lastchanged FROM tblIDEControllerHist
    UNION ALL SELECT AssetID, 'monitor', trackercode, lastchanged FROM tblMonitorHist
    UNION ALL SELECT AssetID, 'physicalmemory', trackercode, lastchanged FROM tblPhysicalMemoryHist
    UNION ALL SELECT AssetID, 'physicalmemoryarray', trackercode, lastchanged FROM tblPhysicalMemoryArrayHist
    UNION ALL SELECT AssetID, 'processor', Trackercode, lastchanged FROM tblProcessorHist
    UNION ALL SELECT AssetID, 'firstseen', AssetID, Firstseen FROM tblAssets
) h
INNER JOIN tblAssets ON tblAssets.AssetID = h.AssetID
INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
ORDER BY h.lastchanged DESC, h.AssetID
OFFSET @start ROWS FETCH NEXT @reclength ROWS ONLY";

    public int start;
    public int reclength = 25;
    public DataTable DsHistory = new DataTable();

    /// <summary>
    /// The asset of the previous row: a new asset gets a header row.
    /// </summary>
    public int oldcomputer = -1;

    /// <summary>
    /// The hour of the previous row's change.
    /// </summary>
    public DateTime oldhour;
    public int pos;

    /// <summary>
    /// The detail of the row being rendered (the history table's row for its trackercode).
    /// </summary>
    public DataTable dt = new DataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.Reports);
        if (!int.TryParse(Request["start"], out start) || start < 0)
        {
            start = 0;
        }
        DsHistory = DB.ExecuteDataset(HistoryQuery, DB.NewDBParameter("@start", start), DB.NewDBParameter("@reclength", reclength));
    }
}
