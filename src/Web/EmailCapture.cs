/*
 * Builds a Base64-encoded query string from cached license fields and the session asset count, and
 * exposes it through a public field for the page.
 */
using LS.WS;

public partial class EmailCapture : System.Web.UI.Page
{
    public string Querystring;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        var license = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);
        // Querystring stays null unless both the cached license and the session asset count exist.
        if (license != null && LS.User.Current().SessionObjects.ContainsKey("assetcount"))
        {
            var q =
                $"pid={license.OrderReference}&email={license.Orderedby}&licensetype={license.Edition}&assetlimit={license.Assets}&assetcount={LS.User.Current().SessionObjects["assetcount"]}";
            var bytes = System.Text.Encoding.UTF8.GetBytes(q);
            var b = System.Convert.ToBase64String(bytes);
            Querystring = b;
        }
    }
}
