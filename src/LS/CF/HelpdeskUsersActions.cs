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
        /// The rows the requested dialog lists: the AD users that are no helpdesk users yet with
        /// their domains (addadclients), the local accounts of the scanned computers
        /// (addlocalclients), the roles of the old role table (oldwebroles), the members of role
        /// "id" (changemembers); otherwise the helpdesk user of the request ("uid"; none: all
        /// users) and the user domains.
        /// </summary>
        public static void Load(object sender, EventArgs e, ref DataTable data, ref DataTable userdoms)
        {
            User.Current().CheckRoleRedirect(Enums.Permission.ManageHelpdeskAgents);
            HttpRequest request = HttpContext.Current.Request;
            switch (request["action"])
            {
                case "addadclients":
                    data = DB.ExecuteDataset(@"SELECT tblADusers.Username, tblADusers.Userdomain, tblADusers.Displayname FROM tblADusers
                        WHERE NOT EXISTS (SELECT htblusers.userid FROM htblusers WHERE htblusers.username = tblADusers.Username AND htblusers.userdomain = tblADusers.Userdomain)
                        ORDER BY tblADusers.Displayname");
                    userdoms = DB.ExecuteDataset("SELECT DISTINCT Userdomain FROM tblADusers WHERE Userdomain IS NOT NULL ORDER BY Userdomain");
                    return;
                case "addlocalclients":
                    data = DB.ExecuteDataset(@"SELECT tblUsers.Name AS Username, tblAssets.AssetName AS Userdomain,
                        CASE WHEN tblUsers.Fullname IS NULL OR tblUsers.Fullname = '' THEN tblUsers.Name ELSE tblUsers.Fullname END AS Name
                        FROM tblUsers INNER JOIN tblAssets ON tblAssets.AssetID = tblUsers.AssetID ORDER BY Name");
                    return;
                case "oldwebroles":
                    data = DB.ExecuteDataset("SELECT * FROM tsysWebRoles ORDER BY AuthID");
                    return;
                case "changemembers":
                    data = DB.ExecuteDataset("SELECT Member FROM tsysRoleMembers WHERE RoleID = @roleid ORDER BY Member", DB.NewDBParameter("@roleid", request["id"]));
                    return;
            }
            data = string.IsNullOrEmpty(request["uid"])
                ? DB.ExecuteDataset("SELECT * FROM htblusers ORDER BY name")
                : DB.ExecuteDataset("SELECT * FROM htblusers WHERE userid = @userid", DB.NewDBParameter("@userid", request["uid"]));
            userdoms = DB.ExecuteDataset("SELECT DISTINCT userdomain FROM htblusers WHERE userdomain IS NOT NULL ORDER BY userdomain");
        }
    }
}
