/*
 * Gives the disks page its title and selected page value during culture initialization, after the
 * base step.
 */
using System.Web;
using LS.Enums;
using Newtonsoft.Json;

public partial class Asset_Performance_Disks : RalvorixWebPageAsset
{
    protected override void InitializeCulture()
    {
        base.InitializeCulture();

        Title = "Disks";
        Selected = PageNum.AssetPerformanceDisks;
    }

    /// <summary>
    /// Auto-property with no initializer, so it stays null until assigned.
    /// </summary>
    protected override int? HeadTab { get; set; }
}
