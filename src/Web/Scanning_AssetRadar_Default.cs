/*
 * Fills the public server name, scan server list and licence fields on each page load.
 */
using LS;
using LS.CF;

public partial class Scanning_AssetRadar_Default : NoViewStatePage
{
    public string ServerName;
    public System.Collections.Generic.List<LS.Models.ScanServer> Servers;
    public License Licence;
    public bool SingleServer;
    
    protected void Page_Load(object sender, System.EventArgs e)
    {
        // Ref arguments let the call replace the fields.
        AssetRadarServerConfig.LoadDefault(ref ServerName, ref Servers, ref Licence);
    }
}
