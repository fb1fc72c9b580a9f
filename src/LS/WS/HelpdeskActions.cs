using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using LS.Controllers.Helpdesk;
using LS.Models.Helpdesk;

namespace LS.WS
{
    /// <summary>
    /// Helpdesk helpers shared by the helpdesk pages.
    /// </summary>
    public static class HelpdeskActions
    {
        private const string LoginReturnKey = "loginreturn";

        /// <summary>
        /// The version of a user's picture as it is added to a Thumbnail.aspx URL ("&amp;v=" and
        /// the time the picture file last changed, 0 without a picture), so that a changed
        /// picture is fetched again (seconds since 2000). The picture is the helpdesk user's (htblusers.img under
        /// helpdesk/userimages), found by user id or else by domain and user name, or else the
        /// directory user's (userpictures/domain/user.jpg).
        /// </summary>
        public static string GetUserImageVersion(string userId, string userDomain, string userName)
        {
            object image = string.IsNullOrEmpty(userId)
                ? DB.ExecuteScalar("SELECT img FROM htblusers WHERE userdomain = @userdomain AND username = @username", DB.NewDBParameter("@userdomain", userDomain ?? ""), DB.NewDBParameter("@username", userName ?? ""))
                : DB.ExecuteScalar("SELECT img FROM htblusers WHERE userid = @userid", DB.NewDBParameter("@userid", userId));
            string file = image == null || image == DBNull.Value ? "" : image.ToString();
            string path = file != ""
                ? System.Web.Hosting.HostingEnvironment.MapPath("~/helpdesk/userimages/" + file)
                : System.Web.Hosting.HostingEnvironment.MapPath("~/" + General.PathCombine("userpictures", userDomain, userName) + ".jpg");
            long version = path != null && File.Exists(path) ? (long)(File.GetLastWriteTimeUtc(path) - new DateTime(2000, 1, 1)).TotalSeconds : 0;
            return "&v=" + version.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Remembers the page to return to after the login page.
        /// </summary>
        public static void SetLoginReturn(string url)
        {
            HttpContext context = HttpContext.Current;
            if (context != null && context.Session != null)
            {
                context.Session[LoginReturnKey] = url;
            }
        }

        /// <summary>
        /// The custom fields of a ticket as table rows.
        /// </summary>
        public static string RenderTicketCustomFields(int ticketId, int ticketTypeId, bool independent)
        {
            Dictionary<int, HDCustomField> fields = independent ? HDCustomFieldController.GetIndependantCustomFields(ticketId, ticketTypeId) : HDCustomFieldController.GetTicketCustomFields(ticketId, ticketTypeId);
            HttpResponse response = HttpContext.Current.Response;
            var writer = new StringWriter();
            TextWriter output = response.Output;
            response.Output = writer;
            try
            {
                int counter = 0;
                foreach (HDCustomField field in fields.Values.Where(f => !f.Linked))
                {
                    HDCustomFieldController.RenderCustomField(field, ticketId, ticketTypeId, independent, ref counter, fields);
                }
            }
            finally
            {
                response.Output = output;
            }
            return writer.ToString();
        }

        /// <summary>
        /// The inline style of a ticket state: its colour.
        /// </summary>
        public static string GetStateStyle(string stateId, string extra)
        {
            int id;
            State state = int.TryParse(stateId, out id) ? StateController.GetCachedState(id) : null;
            return (state == null || string.IsNullOrEmpty(state.Color) ? "" : "color: " + state.Color + ";") + (extra ?? "");
        }

        /// <summary>
        /// The users copied on a ticket (htblticketuserrelation); with the reporting user too
        /// when withReporter is set.
        /// </summary>
        public static List<Client> GetTicketCCusers(int ticketId, bool withReporter)
        {
            DataTable users = DB.ExecuteDataset("SELECT userid FROM htblticketuserrelation WHERE ticketid = @ticketid" + (withReporter ? " UNION SELECT fromuserid FROM htblticket WHERE ticketid = @ticketid" : ""), DB.NewDBParameter("@ticketid", ticketId));
            return users.Rows.Cast<DataRow>().Select(r => ClientController.GetCachedClient(Convert.ToInt32(r[0]))).Where(c => c != null).ToList();
        }
    }
}
