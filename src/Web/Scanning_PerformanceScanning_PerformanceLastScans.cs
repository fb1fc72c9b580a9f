/*
 * Page_Load passes the public Scans list by reference to LS.CF.PerformanceLastScans.Load, so that
 * call may fill or replace it before the page renders.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Models.PerformanceCounters;

public partial class Scanning_PerformanceScanning_PerformanceLastScans : Page
{
    public List<PerformanceTargetScan> Scans = new List<PerformanceTargetScan>();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.CF.PerformanceLastScans.Load(ref Scans);
    }
}
