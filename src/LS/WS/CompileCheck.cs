using System.Web;

namespace LS.WS
{
    /// <summary>
    /// Compilecheck.aspx: answers once the web console's pages run (global.asax lets this page
    /// through while an update is in progress), with the version of the console.
    /// </summary>
    public static class CompileCheck
    {
        public static void Load()
        {
            HttpResponse response = HttpContext.Current.Response;
            response.ContentType = "text/plain";
            response.Write("OK " + General.GetWebversion());
        }
    }
}
