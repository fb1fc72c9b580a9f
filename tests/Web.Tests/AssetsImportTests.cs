using System.Text.RegularExpressions;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// A CSV file uploaded on AssetsImport.aspx and imported there: each line after the field names becomes an asset as
    /// the asset form saves it, a line naming an existing asset is reported, and the assets show on their pages and lists.
    /// </summary>
    [Collection("web console")]
    public class AssetsImportTests
    {
        private const string Boundary = "----import";
        private readonly WebConsole _console;

        public AssetsImportTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void ImportedAssetsShowOnTheirPagesAndLists()
        {
            string file = Regex.Match(_console.Get("/AssetsImport.aspx"), "<input name=\"([^\"]*)\" id=\"[^\"]*\" type=\"file\"").Groups[1].Value;
            string csv = "assetname,domain,assettype,ipaddress,customfield1\r\nimp-1,IMPORT,Windows,10.17.0.1,red\r\nimp-2,IMPORT,-1,10.17.0.2,\"blue, dark\"\r\nimp-1,IMPORT,-1,10.17.0.3,\r\n";
            Assert.Contains("value=\"assets.csv\"", Post(Part(file + "\"; filename=\"assets.csv", csv)));
            string result = Post(Part(file + "\"; filename=\"", "") + Part("import", "Import"));
            Assert.Contains("2 assets imported.", result);
            Assert.Contains("Line 4: This asset already exists.", result);

            string list = _console.Get("/ReportJson.aspx?det=Web50getdomain&@domain=IMPORT");
            Assert.Contains("\"imp-2\",\"Windows\",\"IMPORT\",\"10.17.0.2\"", list);
            string asset = Regex.Match(list, "\\[\"(\\d+)\",\"imp-2\"").Groups[1].Value;
            Assert.Matches("<b>Custom1:&nbsp;</b></td>\\s*<td [^>]*>blue, dark</td>", _console.Get("/asset.aspx?AssetID=" + asset));
        }

        private static string Part(string name, string value)
        {
            return "--" + Boundary + "\r\nContent-Disposition: form-data; name=\"" + name + "\"\r\n\r\n" + value + "\r\n";
        }

        // Posts the page's form as the browser does (multipart, with the empty view state and the file input, empty when no file is chosen).
        private string Post(string parts)
        {
            return _console.Request("/AssetsImport.aspx", Part("__VIEWSTATE", "") + parts + "--" + Boundary + "--\r\n", out _, out _, "multipart/form-data; boundary=" + Boundary);
        }
    }
}
