/*
 * Loads scan timing data for the asset named by the AssetId and cfgname request values into public
 * tables for the page markup. Page_Load fills RstScanTime from the web50getScantime procedure and
 * SccmScanDate from tblsccmasset. When the procedure returns no rows for a windowscluster
 * configuration, RstScanTime is refilled from the nodes of this asset's clusters.
 */
using System;
using System.Data;
using LS;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;

public partial class Asset_Helpers_LastScanRow : NoViewStatePage, IRequiresSessionState
{
    /// <summary>
    /// After the cluster fallback it holds the columns Waitdays, Lasttime and Scantime, with at
    /// most one row.
    /// </summary>
    public DataTable RstScanTime;
    public DataTable SccmScanDate;
    public int AssetId;
     public string CfgName;
    protected void Page_Load(object sender, EventArgs e)
    {
        // int.Parse throws when AssetId is missing or not a whole number.
        AssetId = int.Parse(Request["AssetId"]);
        CfgName = Request["cfgname"];
        this.RstScanTime = DB.ExecuteObject("web50getScantime", true, DB.NewDBParameter("@comp", Request["assetid"]), DB.NewDBParameter("@CFGNAME", CfgName));
        this.SccmScanDate = DB.ExecuteDataset("SELECT LastScanDate FROM tblsccmasset WHERE AssetID = @assetId", DB.NewDBParameter("@assetId", AssetId));
        // The comparison ignores case, so a value such as WindowsCluster also takes the fallback.
        if (this.RstScanTime.Rows.Count == 0 && Request["cfgname"].ToLowerInvariant() == "windowscluster")
        {
            // The nested selects gather every node in any cluster that contains this asset,
            // including the asset itself.
            this.RstScanTime = DB.ExecuteDataset(@"SELECT TOP 1 TsysWaittime.Waitdays, TsysLastscan.Lasttime, TsysLastscan.Scantime
                                            FROM  TsysWaittime
                                            INNER JOIN TsysLastscan ON TsysWaittime.CFGCode = TsysLastscan.CFGcode
                                            WHERE TsysWaittime.CFGname = @CFGNAME AND TsysLastscan.AssetID IN (
	                                            SELECT AssetId FROM tblWindowsClusterNode WHERE WindowsClusterId IN (
		                                            SELECT WindowsClusterId FROM tblWindowsClusterNode WHERE tblWindowsClusterNode.AssetId = @assetId
	                                            )
                                            )", DB.NewDBParameter("@CFGNAME", CfgName), DB.NewDBParameter("@assetId", AssetId));   
        }      
    }
}
