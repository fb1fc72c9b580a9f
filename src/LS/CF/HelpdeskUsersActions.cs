using System;
using System.Data;
using System.Web;

namespace LS.CF
{
    /// <summary>
    /// The request handler of the helpdesk users actions page.
    /// </summary>
    public static class HelpdeskUsersActions
    {
        /// <summary>
        /// The helpdesk user of the request ("uid"; none: all users) and the user domains.
        /// </summary>
        public static void Load(object sender, EventArgs e, ref DataTable data, ref DataTable userdoms)
        {
            User.Current().CheckRoleRedirect(Enums.Permission.ManageHelpdeskAgents);
            HttpRequest request = HttpContext.Current.Request;
            data = string.IsNullOrEmpty(request["uid"])
                ? DB.ExecuteDataset("SELECT * FROM htblusers ORDER BY name")
                : DB.ExecuteDataset("SELECT * FROM htblusers WHERE userid = @userid", DB.NewDBParameter("@userid", request["uid"]));
            userdoms = DB.ExecuteDataset("SELECT DISTINCT userdomain FROM htblusers WHERE userdomain IS NOT NULL ORDER BY userdomain");
        }
    }
}
