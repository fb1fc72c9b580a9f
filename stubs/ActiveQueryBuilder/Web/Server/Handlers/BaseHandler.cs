// Stands in for ActiveQueryBuilder.Web.Server.Handlers.BaseHandler: the application's virtual
// directory that the query builder's handler URLs (/ActiveQueryBuilder/Handler/) are built under.
namespace ActiveQueryBuilder.Web.Server.Handlers
{
    public class BaseHandler
    {
        private static string _virtualDirectory = "";

        /// <summary>
        /// The virtual directory without leading slash, e.g. "inv/"; empty at the site root.
        /// </summary>
        public static string VirtualDirectory
        {
            get { return _virtualDirectory; }
            set { _virtualDirectory = value ?? ""; }
        }

        /// <summary>
        /// The URL of the handler path under the virtual directory.
        /// </summary>
        public static string HandlerUrl(string path)
        {
            string directory = VirtualDirectory.Trim('/');
            return "/" + (directory == "" ? "" : directory + "/") + "ActiveQueryBuilder/Handler/" + path;
        }
    }
}
