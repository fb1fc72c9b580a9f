using System;
using System.Web;
using LS.WS.Exclude;

namespace LS.WS
{
    /// <summary>
    /// api.aspx, the helpdesk's ticket API (Configuration/Api). The tree holds no description of
    /// its actions, so every request is answered as an unknown action.
    /// </summary>
    public static class Api
    {
        public static void Load(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            var result = new JsReturnObject { Error = true, Emsg = "Unknown action: " + (context.Request["Action"] ?? "") };
            context.Response.ContentType = "application/json";
            context.Response.Write(result.GetJson());
        }
    }
}
