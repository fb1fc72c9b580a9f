using System.Net;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// The asset list (Assets.aspx): assets added through the edit form are rows of the data its script reads
    /// (AssetActions.aspx?action=getallassets), and a column's filter narrows them.
    /// </summary>
    [Collection("web console")]
    public class AssetListTests
    {
        private readonly WebConsole _console;

        public AssetListTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void AddedAssetsAreRowsOfTheListAndAFilterNarrowsThem()
        {
            Assert.Contains("AssetActions.aspx?action=getallassets", _console.Get("/Assets.aspx"));
            Add("assetname=list-1&domain=LISTDOM&serial=LST-1&tempid=-7");
            Add("assetname=list-2&domain=LISTDOM&serial=LSU-2&tempid=-8");

            string rows = List(3, "LISTDOM");
            Assert.Contains("\"Error\":false,\"Emsg\":\"2\"", rows);
            Assert.Contains("\"list-1\",\"Windows\",\"LISTDOM\"", rows);
            Assert.Contains("\"list-2\",\"Windows\",\"LISTDOM\"", rows);

            rows = List(30, "LST");
            Assert.Contains("\"Emsg\":\"1\"", rows);
            Assert.Contains("\"list-1\",\"Windows\",\"LISTDOM\"", rows);
            Assert.DoesNotContain("list-2", rows);
        }

        private void Add(string form)
        {
            _console.Request("/editasset.aspx?new=1", "__VIEWSTATE=&state=1&assettype=-1&" + form, out HttpStatusCode status, out _);
            Assert.Equal(HttpStatusCode.Found, status);
        }

        // The list's request as its script sends it (getAssetSearchParameters): the first page of 250 sorted by name,
        // every column's filter empty (s54, the cleanup select, -1) but the one given.
        private string List(int column, string filter)
        {
            string query = "page=1&top=250&order=asc&orderby=1";
            for (int s = 1; s < 56; s++)
            {
                query += "&s" + s + "=" + (s == column ? filter : s == 54 ? "-1" : "");
            }
            return _console.Get("/AssetActions.aspx?action=getallassets&" + query);
        }
    }
}
