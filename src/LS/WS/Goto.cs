using System;
using System.Web;

namespace LS.WS
{
    /// <summary>
    /// goto.aspx?s=...&amp;t=...&amp;l=...: opens a quick search result: an asset (type 1, s
    /// its id) or a user (type 2, s "domain\user"); other results go to the search page for their
    /// text (l).
    /// </summary>
    public static class Goto
    {
        public static void Load(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            string search = context.Request["s"] ?? "";
            string prefix = General.PathPrefix();
            switch (context.Request["t"])
            {
                case "1":
                    context.Response.Redirect(prefix + "asset.aspx?AssetID=" + HttpUtility.UrlEncode(search));
                    break;
                case "2":
                    int slash = search.IndexOf('\\');
                    string domain = slash < 0 ? "" : search.Substring(0, slash);
                    string user = slash < 0 ? search : search.Substring(slash + 1);
                    context.Response.Redirect(prefix + "user.aspx?username=" + HttpUtility.UrlEncode(user) + "&userdomain=" + HttpUtility.UrlEncode(domain));
                    break;
                default:
                    context.Response.Redirect(prefix + "quicksearch.aspx?q=" + HttpUtility.UrlEncode(context.Request["l"] ?? search));
                    break;
            }
        }
    }
}
