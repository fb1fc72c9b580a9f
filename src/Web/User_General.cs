/*
 * Loads everything a user detail page needs, keyed by the username, domain, email and edit flag
 * taken from the request. It looks the user up in Active Directory first and falls back to a local
 * user. When both lookups return null it creates a bare directory record, so exactly one of the
 * two user fields ends up non-null. It also builds an asset controller, checks for a stored user
 * picture, removes a leftover temporary picture and reads the license from cache.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using ASP;
using LS;
using LS.Controllers;
using LS.Controllers.ActiveDirectory;
using LS.Controllers.HyperV;
using LS.Controllers.WindowsCluster;
using LS.DAL;
using LS.DAL.HyperV;
using LS.DAL.Windows;
using LS.Enums;
using LS.Models;
using LS.Models.ActiveDirectory;
using LS.Controllers.Azure;
using LS.Controllers.Intune;
using LS.Controllers.Aws;
using LS.Controllers.ChromeOs;
using LS.Controllers.AirWatch;
using LS.Controllers.Sccm;

public partial class User_General : NoViewStatePage, IRequiresSessionState
{
    #region Fields & Properties

    public AdUserGeneral AdUserGeneral;
    public LocalUser LocalUser;

    public AssetController AssetController;

    public bool HasCustomImage;
    public License License;

    /// <summary>
    /// Gets the user profile.
    /// </summary>
    /// <value>
    /// The profile.
    /// </value>
    protected new DefaultProfile Profile
    {
        get { return ((DefaultProfile)(Context.Profile)); }
    }

    /// <summary>
    /// Gets the application.
    /// </summary>
    /// <value>
    /// The application.
    /// </value>
    protected new global_asax ApplicationInstance
    {
        get { return (global_asax)(Context.ApplicationInstance); }
    }
    public DataTable LogonComputers = new DataTable();
    #endregion

    public bool Editing;

    public string Userdomain;
    public string Username;

    public string Email;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Request[...] searches the query string, form, cookies and server variables in turn, and
        // gives null when a key is absent.
        Username = Request["username"];
        Userdomain = Request["userdomain"];
        Email = Request["email"];
        // Only the exact value "1" turns editing on; a missing or different value leaves it false.
        Editing = (Request["edit"] == "1");

        AdUserGeneral = new ActiveDirectoryController(new ActiveDirectoryRepository()).GetAdUserGeneral(Userdomain, Username, Email);

        #region LastComputerLogons
        var adrepository = new ActiveDirectoryRepository();
        // Logon history is fetched before the user kind is known. It is attached to LocalUser only
        // on the local-user path, and otherwise stays in this public field.
        LogonComputers = adrepository.GetLastComputerLogons(Userdomain, Username);
        #endregion

        if (AdUserGeneral == null)
        {
            LocalUser = new LocalUserController(new LocalUserRepository()).GetLocalUser(Userdomain, Username);
            if (LocalUser != null)
            {
                LocalUser.LastComputerLogons = LogonComputers;
            }
            else
            {
                // Fallback record holding only name and domain, so AdUserGeneral is non-null
                // whenever LocalUser is null.
                AdUserGeneral = new AdUserGeneral
                                    {
                                        Username = Username,
                                        Userdomain = Userdomain,
                                    };
            }
        }

        AssetController = new AssetController(
            new AssetRepository(),
            new VmwareRepository(),
            new LsAgentRepository(),
            new AssetMacAddressRepository(),
            new OidRepository(),
            new AzureController(new AzureRepository()),
            new IntuneController(new IntuneRepository()),
            new AwsController(new AwsRepository()),
            new AssetRelationController(new AssetRelationRepository()),
            new ChromeOsController(new ChromeOsRepository()),
            new WindowsClusterNodeController(new WindowsClusterNodeRepository()),
            new WindowsClusterLogController(new WindowsClusterLogRepository()),
            new WindowsClusterController(new WindowsClusterRepository()),
            new HyperVGuestController(new HyperVGuestRepository(), new WindowsClusterLogRepository(), new HyperVLogRepository()),
            new HyperVLogController(new HyperVLogRepository()),
            new AirWatchController(),
            new SccmController(new SccmRepository())
        );

        // Path without extension: for user u in domain d it maps to userpictures/d/u under the
        // site root, and the checks below append ".jpg" or "(temp).jpg".
        string path = Server.MapPath("~/" + General.PathCombine("userpictures", Userdomain, Username));

        HasCustomImage = (File.Exists(path + ".jpg"));

        // The temporary picture is removed on every load of this page, whether or not a custom
        // image exists.
        if (File.Exists(path + "(temp).jpg"))
            File.Delete(path + "(temp).jpg");

        // A null cache result passes through the cast as null, but any other type throws
        // InvalidCastException.
        License = (License)CacheController.GetFromCache(CacheItem.License);
    }
}
