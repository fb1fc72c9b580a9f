/*
 * Fills PerformanceTargets from PerformanceTarget.GetAll on each request, postbacks included, so
 * the page can bind to the list.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using LS.Models;
using LS.Models.PerformanceCounters;

public partial class Scanning_PerformanceScanning : System.Web.UI.Page
{
    public List<PerformanceTarget> PerformanceTargets { get; set; }

    protected void Page_Load(object sender, EventArgs e)
    {
        PerformanceTargets = PerformanceTarget.GetAll();
    }
}
