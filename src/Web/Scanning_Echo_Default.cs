/*
 * Page load checks the LsAgent permission, then fills the view model with agent groups read
 * through a repository-backed controller.
 */
using System;

public partial class Scanning_Echo_Default : System.Web.UI.Page
{
    public LS.Models.ViewModels.EchoViewModel ViewModel = new LS.Models.ViewModels.EchoViewModel();
    /// <summary>
    /// Read from the cache once per page instance, when the page object is built.
    /// </summary>
    public LS.License License = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.LsAgent);

        var controller = new LS.Controllers.LsAgentController(new LS.DAL.LsAgentRepository());
        ViewModel.EchoAssetGroups = controller.GetLsAgentGroups();
    }
}
