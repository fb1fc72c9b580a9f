/*
 * Routes widget and tab requests by the MethodName request value to matching static methods of the
 * LS.WS WidgetHandler. Those methods receive the context and write their own responses. The
 * content type is set to plain text first. Session state is readable but not writable.
 */
using System;
using System.Web;
using System.Web.SessionState;

using LS.WS;

public class WidgetHandler : IHttpHandler, IReadOnlySessionState
{

    #region IHttpHandler Members

    public void ProcessRequest(HttpContext context)
    {
        context.Response.ContentType = "text/plain";

        // A missing value is null and matches no branch, so missing or unknown names return an
        // empty body.
        string methodName = context.Request["MethodName"];
        if (methodName == "DeleteWidgets")
        {
            LS.WS.WidgetHandler.DeleteWidgets(context);
        }
        else if (methodName == "GetWidgets")
        {
            LS.WS.WidgetHandler.GetWidgets(context);
        }
        else if (methodName == "Sort")
        {
            LS.WS.WidgetHandler.Sort(context);
        }
        else if (methodName == "AddTabs")
        {
            LS.WS.WidgetHandler.AddTabs(context);
        }
        else if (methodName == "SaveTemplate")
        {
            LS.WS.WidgetHandler.SaveTemplate(context);
        }
        else if (methodName == "DeleteTabs")
        {
            LS.WS.WidgetHandler.DeleteTabs(context);
        }
        else if (methodName == "ChangeTabOrder")
        {
            LS.WS.WidgetHandler.ChangeTabOrder(context);
        }
    }

    public bool IsReusable
    {
        get
        {
            // Returning false means a new handler instance serves each request.
            return false;
        }
    }

    #endregion
}
