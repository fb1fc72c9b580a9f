/*
 * Fetches the network interfaces from LS.WS.FirstRun on every load into a public list, replacing
 * the initial empty one.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;

public partial class Firstrun_IpRanges : System.Web.UI.Page
{
    public List<LS.Models.InitialNetworkInterface> NetworkInterfaces = new List<LS.Models.InitialNetworkInterface>();

    protected void Page_Load(object sender, EventArgs e)
    {
        NetworkInterfaces = LS.WS.FirstRun.GetInterfaces();
    }
}
