/*
 * Checks the current user's role for agent configuration on each load, then has EchoActions fill
 * the public ViewModel with assets from the current request.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Xml.Serialization;
using LS;
using LS.Enums;
using LS.Models;
using LS.CF;
using LS.Controllers;
using LS.DAL;
using LS.Models.ViewModels;

public partial class Scanning_Echo_EchoAssets : System.Web.UI.Page
{
    public EchoViewModel ViewModel = new EchoViewModel();

    protected void Page_Load(object sender, EventArgs e)
    {
        // The role check runs before any controllers or repositories are built.
        LS.User.Current().CheckRoleRedirect(Permission.LsAgent_Configuration);

        var ea = new EchoActions(new LsAgentController(new LsAgentRepository()),
            new ScanServerController(new ScanServerRepository()));

        // Writes into the same ViewModel instance that the page exposes.
        ea.GetAssets(ViewModel, HttpContext.Current);
    }
}
