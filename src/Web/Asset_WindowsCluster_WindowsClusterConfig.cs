/*
 * Builds the links and icon for a Windows cluster configuration section from the query string.
 * Page_Load reads the cached licence, builds the last-scan row URL, and checks the requested
 * section name before using it in the section page URL. It then picks an icon and rewrites
 * sectionName into display text.
 */
using System;
using System.Web;
using System.Web.UI;
using LS;
using HtmlControls = System.Web.UI.HtmlControls;

public partial class Asset_WindowsCluster_WindowsClusterConfig : System.Web.UI.Page
{
    LS.Controllers.WindowsCluster.WindowsClusterNodeController _windowsClusterNodeController =
        new LS.Controllers.WindowsCluster.WindowsClusterNodeController(new LS.DAL.Windows.WindowsClusterNodeRepository());

    #region Instance fields/Properties
    public LS.License Licence;
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    public string lastScanRowPath;
    public string sectionPath;
    public string sectionName;
    public string imagePath;
    public bool showAll;

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        Licence = (LS.License)LS.Controllers.CacheController.GetFromCache(Enums.CacheItem.UserLicense);

        lastScanRowPath = LS.General.PathPrefix() + "Asset/Helpers/LastScanRow.aspx?assetid=" + Request["assetid"] +
            "&cfgname=" + Request["cfgname"];

        sectionName = Request["subdet"];

        // This one section name skips the name check. Its data comes from the generic table view,
        // which gets the name as the subdet parameter.
        if (sectionName.Equals("WindowsClusterLogForGuest"))
        {
            sectionPath = LS.General.PathPrefix() + "Asset/WindowsCluster/SummarySections/ConfigDataTableView.aspx?assetid=" + Request["assetid"] +
                "&subdet=" + Request["subdet"];
        }
        else
        {
            // The name becomes part of the page path, so anything other than letters, digits and
            // underscores is refused with a 400 error. For example, "../x" fails on its '.' and
            // '/' characters.
            if (!IsSectionPageName(sectionName))
            {
                throw new HttpException(400, "Invalid section name.");
            }

            sectionPath = LS.General.PathPrefix() + "Asset/WindowsCluster/SummarySections/" + sectionName +
                ".aspx?assetid=" + Request["assetid"];
        }

        // Matching on the lowercased name makes the icon choice ignore case. Other names leave
        // imagePath null.
        switch (LS.Strings.LCase(sectionName))
        {
            case "windowscluster":
            case "windowsclusterinformation":
                imagePath = LS.General.GetImagePath("clusters16.png");
                break;
            case "windowsclusterlog":
                imagePath = LS.General.GetImagePath("event.png");
                break;
        }

        // This runs last because the path and icon above need the raw name. After it, sectionName
        // holds only display text.
        sectionName = LS.Strings.UCaseFirst(LS.Strings.LCase(LS.Strings.CamelCaseSplit(sectionName)));
    }

    /// <summary>
    /// char.IsLetterOrDigit also accepts non-ASCII Unicode letters and digits. Null or empty input
    /// is rejected.
    /// </summary>
    private static bool IsSectionPageName(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }

        foreach (char c in name)
        {
            if (!char.IsLetterOrDigit(c) && c != '_')
            {
                return false;
            }
        }

        return true;
    }
}
