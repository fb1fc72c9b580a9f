using System.Web;

namespace LS.CF
{
    /// <summary>
    /// The request handler of the helpdesk look actions page.
    /// </summary>
    public static class HelpdeskLookActions
    {
        /// <summary>
        /// Reads the look of the session (User.LookId, table look) into Application["hdlook"].
        /// </summary>
        public static void Load()
        {
            HttpContext.Current.Application["hdlook"] = DB.ExecuteDataset("SELECT * FROM look WHERE look.lookid = @lookid", DB.NewDBParameter("@lookid", User.LookId));
        }
    }
}
