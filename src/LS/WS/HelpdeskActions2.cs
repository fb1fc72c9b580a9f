using System.Web;
using System.Web.UI;

namespace LS.WS
{
    /// <summary>
    /// Start of the helpdesk pages: the login check and the tabs the user had open.
    /// </summary>
    public static class HelpdeskActions2
    {
        /// <summary>
        /// Sends a visitor who is not signed in (by Windows or the login form) to the login page,
        /// remembering the page.
        /// </summary>
        public static void HdPagePreInit(Page page)
        {
            HttpContext context = HttpContext.Current;
            if (context.User != null && context.User.Identity.IsAuthenticated)
            {
                return;
            }
            if (context.Session != null && context.Session["Webuser"] != null && User.Current().CustomAuth)
            {
                return;
            }
            HelpdeskActions.SetLoginReturn(context.Request.Url.AbsoluteUri);
            context.Response.Redirect(General.PathPrefix() + "login.aspx");
        }

        /// <summary>
        /// The ticket tabs the user had open (Session["prevtabs"], comma-separated ids); an empty
        /// entry when there are none.
        /// </summary>
        public static string[] GetPrevTabs()
        {
            HttpContext context = HttpContext.Current;
            string tabs = context == null || context.Session == null ? null : context.Session["prevtabs"] as string;
            return string.IsNullOrEmpty(tabs) ? new[] { "" } : new[] { tabs };
        }
    }
}
