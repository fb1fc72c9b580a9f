/*
 * Works out which SCCM summary section the page shows. It builds the section URL and the last-scan
 * URL from query values, picks an icon and turns the section name into a display title. Page_Load
 * fills the public fields in one pass, and the section URL is set only when the subdet value
 * passes IsSectionFileName.
 */
using System;
using System.Web;

public partial class Asset_SCCM_SccmConfig : System.Web.UI.Page
{

    public LS.License Licence;
    public string lastScanRowPath;
    public string sectionPath;
    public string sectionName;
    public string imagePath;
    public int sccmsiteid;

    public bool showAll;
    protected void Page_Load(object sender, EventArgs e)
    {
        Licence = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.licence);

        lastScanRowPath = LS.General.PathPrefix() + "Asset/Helpers/LastScanRow.aspx?assetid=" + Request["assetid"] + "&cfgname=" + Request["cfgname"];
        // Config name
        sectionName = Request["subdet"];

        if (IsSectionFileName(sectionName))
        {
            if (Request["sccmsiteid"] != null)
            {
                // A sccmsiteid that is present but not an integer leaves sectionPath unset, with
                // no fallback to the URL without a site.
                if (Int32.TryParse(Request["sccmsiteid"], out sccmsiteid))
                {
                    sectionPath = LS.General.PathPrefix() + "Asset/SCCM/SummarySections/" + sectionName + ".aspx?assetid=" + Request["assetid"] + "&sccmsiteid=" + sccmsiteid;
                }
            }
            else
            {
                sectionPath = LS.General.PathPrefix() + "Asset/SCCM/SummarySections/" + sectionName + ".aspx?assetid=" + Request["assetid"];
            }
        }


        // Matching is case-insensitive; any name outside these five leaves imagePath null.
        switch (LS.Strings.LCase(sectionName))
        {
            case "generalsccminfo":
                imagePath = LS.General.GetImagePath("sccm48.png");
                break;


            case "sccmsites":
                imagePath = LS.General.GetImagePath("sccm48.png");
                break;

            case "sccmsoftware":
                imagePath = LS.General.GetImagePath("sccm48.png");
                break;
            case "sccmnetworkadapterinfo":
                imagePath = LS.General.GetImagePath("sccm48.png");
                break;

            case "sccmsitedetails":
                imagePath = LS.General.GetImagePath("sccm48.png");
                break;
        }

        sectionName = LS.Strings.UCaseFirst(LS.Strings.LCase(LS.Strings.CamelCaseSplit(sectionName)));
        // Both spellings are replaced after lowercasing, since the first letter may have been
        // capitalized.
        sectionName = sectionName.Replace("sccm", "SCCM");
        sectionName = sectionName.Replace("Sccm", "SCCM");

    }

    private static bool IsSectionFileName(string name)
    {
        // Null counts as valid; otherwise slashes, '?', '#', ':' and a bare ".." are rejected.
        return name == null || (name.IndexOfAny(new[] { '/', '\\', '?', '#', ':' }) < 0 && name != "..");
    }

}
