/*
 * Serves Echo actions as JSON: after a role check, EchoActions processes the request with agent
 * and scan-server controllers, and failures become an error JSON.
 */
using System;
using System.Web;
using LS;
using LS.CF;
using LS.DAL;
using LS.Enums;
using LS.Models.ViewModels;
using LS.WS.Exclude;

public partial class Scanning_Echo_EchoActions : System.Web.UI.Page
{
    public EchoViewModel ViewModel = new EchoViewModel();
    public License License = (License)LS.Controllers.CacheController.GetFromCache(CacheItem.License);

    protected void Page_Load(object sender, EventArgs e)
    {
        var page = (System.Web.UI.Page)HttpContext.Current.Handler;
        JsReturnObject JSObject = null;
        try
        {
            LS.User.Current().CheckRoleRedirect(Permission.Echo_SCC_View);

            var action = new EchoActions(new LS.Controllers.LsAgentController(new LsAgentRepository()), new LS.Controllers.ScanServerController(new ScanServerRepository()));
            JSObject = action.Load(HttpContext.Current, page.IsPostBack, ViewModel);
        }
        catch (System.Exception ex)
        {
            if (JSObject == null)
                JSObject = new JsReturnObject();

            // Reports the inner exception when present, otherwise the caught one.
            var errex = (ex.InnerException == null) ? ex : ex.InnerException;

            // CustomException is not logged, but its message still reaches the client.
            if (errex.GetType() != typeof(LS.Exceptions.CustomException))
            {
                ErrorLogging.LogToFile(errex, "");
            }

            JSObject.Error = true;
            JSObject.Emsg = errex.Message;
        }

        // When Load returns null without failing, nothing is written here and the page renders
        // normally.
        if (JSObject != null)
        {
            // Clear drops buffered output so only the JSON is sent.
            page.Response.Clear();
            page.Response.Write(JSObject.GetJson());
        }
    }
}
