using System;
using System.Web;

namespace LS
{
    /// <summary>
    /// Error handling of the older configuration pages: errors are logged, and a page error
    /// can be answered with the error page.
    /// </summary>
    public static class ErrHandler
    {
        public static void WriteError(Exception ex)
        {
            ErrorLogging.LogToFile(ex, HttpContext.Current == null ? "" : HttpContext.Current.Request.RawUrl);
        }

        /// <summary>
        /// Logs the request's last error; with redirect, clears it and sends the user to the
        /// error page.
        /// </summary>
        public static void CatchErr(HttpContext context, bool redirect)
        {
            Exception error = context.Server.GetLastError();
            if (error == null)
            {
                return;
            }
            WriteError(error);
            if (redirect)
            {
                context.Server.ClearError();
                context.Response.Redirect(General.PathPrefix() + "500.aspx", false);
            }
        }
    }
}
