using System;
using LS;
using LS.Controllers.WindowsCluster;
using LS.DAL.Windows;
using LS.Enums;
using LS.IDAL.Windows;

public partial class Asset_HyperVLog_HyperVLogConfig : System.Web.UI.Page
{
    private readonly WindowsClusterNodeController _windowsClusterNodeController = 
        new WindowsClusterNodeController(new WindowsClusterNodeRepository());

    public License Licence;
    public string lastScanRowPath;
    public string sectionPath;
    public string sectionName;
    public string imagePath;
    public bool showAll;

    protected void Page_Load(object sender, EventArgs e)
    {

        // The cast accepts a null cache entry but throws if the cache holds an object of another
        // type.
        Licence = (License)LS.Controllers.CacheController.GetFromCache(CacheItem.License);

        sectionName = Request["subdet"];
        // Each query value is URL-encoded so characters such as & or = inside it cannot split or
        // alter the built query string.
        lastScanRowPath = General.PathPrefix() + "Asset/Helpers/LastScanRow.aspx?assetid=" + Server.UrlEncode(Request["assetid"]) + "&cfgname=" + Server.UrlEncode(Request["cfgname"]);
        sectionPath = General.PathPrefix() + "Asset/HyperVLog/SummarySections/ConfigDataTableView.aspx?assetid=" + Server.UrlEncode(Request["assetid"]) + "&subdet=" + Server.UrlEncode(Request["subdet"]);

        // Only these two section names set an icon; for any other name, imagePath stays null.
        switch (Strings.LCase(sectionName))
        {
            case "hypervlogforguest":
            case "hypervlog":
                imagePath = General.GetImagePath("event.png"); 
                break;
        }

        // This runs after the switch, which needs the raw name, and HTML-encodes the display form
        // last so the shown text cannot inject markup.
        sectionName = Server.HtmlEncode(Strings.CamelCaseSplit(Strings.CamelCase(sectionName)));
    }
}
