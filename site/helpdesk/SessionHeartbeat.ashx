<%@ WebHandler Language="C#" Class="SessionHeartbeat" %>
using System.Web;
using System.Web.SessionState;

/// <summary>
/// Keeps the signed-in session alive: the console's script calls it on a timer, and the report editor with the id of its
/// query builder, which lives in that session. Taking the session (IRequiresSessionState) renews it; the answer is empty.
/// </summary>
public class SessionHeartbeat : IHttpHandler, IRequiresSessionState
{
    public bool IsReusable
    {
        get { return true; }
    }

    public void ProcessRequest(HttpContext context)
    {
        context.Response.Cache.SetCacheability(HttpCacheability.NoCache);
        context.Response.ContentType = "text/plain";
    }
}
