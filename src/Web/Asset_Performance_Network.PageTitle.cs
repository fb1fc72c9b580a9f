/*
 * Gives the network page its title and selected page value during culture initialization, after
 * the base step.
 */
using System.Web;
using LS.Enums;
using Newtonsoft.Json;

public partial class Asset_Performance_Network : RalvorixWebPageAsset
{
    protected override void InitializeCulture() {
        base.InitializeCulture();
        Title = "Network";
        Selected = PageNum.AssetPerformanceNetwork;
    }

    /// <summary>
    /// Auto-property with no initializer, so it stays null until assigned.
    /// </summary>
    protected override int? HeadTab { get; set; }
}
