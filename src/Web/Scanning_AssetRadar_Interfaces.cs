/*
 * Loads network interfaces and licence on each page load, and reads the singleserver request
 * value.
 */
using System;

using LS;
using LS.CF;

public partial class Scanning_AssetRadar_Interfaces : System.Web.UI.Page
{
    public System.Collections.Generic.List<LS.Models.InitialNetworkInterface> Interfaces = new System.Collections.Generic.List<LS.Models.InitialNetworkInterface>();
    public License Licence;
    public bool SingleServer;

    protected void Page_Load(object sender, EventArgs e)
    {
        AssetRadarServerConfig.LoadInterfaces(ref Interfaces, ref Licence);
        // Only exactly "1" gives true; a missing or any other value gives false.
        SingleServer = Request["singleserver"] == "1";
    }
}
