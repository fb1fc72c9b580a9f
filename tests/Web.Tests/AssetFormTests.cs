using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// An asset added and edited through its form (editasset.aspx, after the key check its script asks
    /// AssetActions.aspx for), placed at a location and commented on: its page and tabs show what was saved.
    /// </summary>
    [Collection("web console")]
    public class AssetFormTests
    {
        private readonly WebConsole _console;

        public AssetFormTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void SavedAssetShowsOnItsPageAndTabs()
        {
            Assert.Contains("<option value=\"1\" >Active", _console.Get("/editasset.aspx?new=1"));
            Assert.Contains("\"Checksum\"", _console.Request("/AssetActions.aspx?action=checkAssetValidity", "assettype=-1&assetunique=CORP%5Cpc-17%5C1&mac=", out _, out _));
            string asset = Save("new=1", "state=1&assettype=-1&assetname=pc-17&domain=CORP&ipaddress=10.0.0.17&customfield1=blue&tempid=-5");
            Assert.Matches("<b>Custom1:&nbsp;</b></td>\\s*<td [^>]*>blue</td>", _console.Get("/asset.aspx?AssetID=" + asset));
            Save("assetid=" + asset, "state=1&assettype=-1&assetname=pc-17b&domain=CORP&ipaddress=10.0.0.18&customfield1=green&tempid=" + asset);
            string page = _console.Get("/asset.aspx?AssetID=" + asset);
            Assert.Matches("<b>Asset Name:&nbsp;</b></td>\\s*<td [^>]*>pc-17b</td>", page);
            Assert.Matches("<b>Custom1:&nbsp;</b></td>\\s*<td [^>]*>green</td>", page);

            string location = Save("new=1", "state=1&assettype=66&assetname=Room+A&tempid=-6");
            Assert.Contains("\"Error\":false", _console.Request("/AssetActions.aspx?action=addtolocation&assetid=" + asset, "__VIEWSTATE=&locationSelect=" + location, out _, out _));
            Assert.Contains(">pc-17b</a>", _console.Get("/location.aspx?AssetID=" + asset));
            Assert.Contains(">pc-17b</a>", _console.Get("/PrintPreview.aspx?type=location&assetid=" + location));
            Assert.Contains("\"Error\":false", _console.Request("/AssetActions.aspx?action=addcomment&assetId=" + asset, "__VIEWSTATE=&txtcomment=Screen+replaced", out _, out _));
            Assert.Contains("Screen replaced", _console.Get("/AssetComments.aspx?AssetID=" + asset));
            foreach (string tab in new[] { "hardware", "Extradata", "AssetScanTime", "softcomp", "CustomAssetPage", "AssetDocs", "Asset/Performance/Memory" })
            {
                _console.Get("/" + tab + ".aspx?AssetID=" + asset);
            }
        }

        // Posts the edit form as its script does; the id of the asset whose page the browser is sent to.
        private string Save(string query, string form)
        {
            _console.Request("/editasset.aspx?" + query, "__VIEWSTATE=&" + form, out HttpStatusCode status, out string saved);
            Assert.Equal(HttpStatusCode.Found, status);
            return Regex.Match(saved, "asset\\.aspx\\?AssetID=(\\d+)$").Groups[1].Value;
        }
    }
}
