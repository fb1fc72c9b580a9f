/*
 * Page load checks the LsAgent permission, then fills the view model with the agent relay
 * settings, the general configuration and the scan server list.
 */
using System;

public partial class Scanning_Echo_RemoteServiceConfiguration : System.Web.UI.Page
{
    public LS.Models.ViewModels.EchoViewModel ViewModel = new LS.Models.ViewModels.EchoViewModel();
    public LS.License License = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);

    protected void Page_Load(object sender, EventArgs e)
    {
        // Comes first so the permission check precedes any data loading.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.LsAgent);

        var controller = new LS.Controllers.LsAgentController(new LS.DAL.LsAgentRepository());
        var config = new LS.Controllers.ConfigController(new LS.DAL.ConfigRepository());
        ViewModel.RelayConfig = controller.GetLsAgentRelayConfig();
        ViewModel.Config = config.GetConfig();
        // Scan servers are read through a named cache entry, sorted by server name.
        ViewModel.Scanservers = LS.DB.GetDataFromCache(false, 30, "web60scanServers", "SELECT * FROM tsysASServers ORDER BY Servername");
    }
}
