using System;
using System.Collections.Generic;
using LS.DAL;

/// <summary>
/// Code-behind of the SCCM overview widget (~/widgets/sccmoverview.aspx): how many assets are
/// licensed in the inventory, how many SCCM reports, and how these overlap.
/// </summary>
public class Widgets_SCCMOverview : LS.BaseControl, System.Web.SessionState.IReadOnlySessionState
{
    /// <summary>
    /// LSCount, SCCMCount, BothCount and SCCMOnlyCount.
    /// </summary>
    public Dictionary<string, int> AssetCounts;

    protected void Page_Load(object sender, EventArgs e)
    {
        AssetCounts = new SccmRepository().GetAssetCounts();
    }
}
