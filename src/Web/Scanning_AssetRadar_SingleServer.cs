using System;
using LS;
using LS.CF;
using LS.Models.AssetRadar;

/// <summary>
/// Code-behind of the Asset Radar state of one scanning server (request "server").
/// </summary>
public class Scanning_AssetRadar_SingleServer : NoViewStatePage
{
    public AssetRadarServer SingleServer;
    public License Licence;

    protected void Page_Load(object sender, EventArgs e)
    {
        AssetRadarServerConfig.LoadSingleServer(ref SingleServer, ref Licence);
    }
}
