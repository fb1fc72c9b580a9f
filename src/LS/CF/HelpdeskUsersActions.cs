using System;
using System.Data;
using System.IO;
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
        /// users) and the user domains. A picture posted to uploadhduserimage is stored
        /// (UploadUserImage); tempuserpic sends the one last uploaded in the session.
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
                case "uploadhduserimage":
                    if (request.HttpMethod == "POST")
                    {
                        UploadUserImage(HttpContext.Current);
                    }
                    return;
                case "tempuserpic":
                    string picture = HttpContext.Current.Session["hduserimage"] as string;
                    HttpResponse response = HttpContext.Current.Response;
                    if (picture != null && File.Exists(picture))
                    {
                        response.ContentType = MimeMapping.GetMimeMapping(picture);
                        response.WriteFile(picture);
                    }
                    else
                    {
                        response.StatusCode = 404;
                    }
                    response.End();
                    return;
            }
            data = string.IsNullOrEmpty(request["uid"])
                ? DB.ExecuteDataset("SELECT * FROM htblusers ORDER BY name")
                : DB.ExecuteDataset("SELECT * FROM htblusers WHERE userid = @userid", DB.NewDBParameter("@userid", request["uid"]));
            userdoms = DB.ExecuteDataset("SELECT DISTINCT userdomain FROM htblusers WHERE userdomain IS NOT NULL ORDER BY userdomain");
        }


        /// <summary>
        /// The picture posted by the upload form (FileText) is kept under helpdesk/userimages with
        /// a new name, which the form's answer hands to the page (closeIframex): the page posts it
        /// with the user it saves (htblusers.img); tempuserpic shows it until then.
        /// </summary>
        private static void UploadUserImage(HttpContext context)
        {
            HttpPostedFile file = context.Request.Files["FileText"];
            string answer;
            if (file == null || file.ContentLength == 0)
            {
                answer = "error: no file selected";
            }
            else if (file.ContentLength > 4 * 1024 * 1024)
            {
                answer = "Error: filesize exeeded";
            }
            else
            {
                answer = Guid.NewGuid().ToString("N") + Path.GetExtension(file.FileName).ToLowerInvariant();
                string path = context.Server.MapPath("~/helpdesk/userimages/" + answer);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                file.SaveAs(path);
                context.Session["hduserimage"] = path;
            }
            context.Response.Clear();
            context.Response.Write("<script type=\"text/javascript\">parent.closeIframex(" + HttpUtility.JavaScriptStringEncode(answer, true) + ");</script>");
            context.Response.End();
        }
    }
}
