using System;
using System.IO;
using System.Web;

namespace LS.WS
{
    /// <summary>
    /// Thumbnail.aspx: the picture of a user (user and domain, or uid of a helpdesk user) or of
    /// an asset (assetid; temp=1 the picture being edited). A helpdesk user's own picture
    /// (helpdesk/userimages) comes first, then the directory user's (userpictures/domain/user.jpg,
    /// unless adforce=1 asks for it first); without a picture the default image is sent.
    /// </summary>
    public static class Thumbnailaspx
    {
        public static void Load(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            HttpRequest request = context.Request;
            string file = null;
            string fallback;
            if (!string.IsNullOrEmpty(request["assetid"]))
            {
                int assetId;
                if (int.TryParse(request["assetid"], out assetId))
                {
                    file = context.Server.MapPath("~/assetpictures/" + assetId + (request["temp"] == "1" ? "(temp)" : "") + ".jpg");
                }
                fallback = "~/images/pc48.png";
            }
            else
            {
                string user = request["user"] ?? "";
                string domain = request["domain"] ?? "";
                string directoryPicture = user == "" ? null : context.Server.MapPath("~/" + General.PathCombine("userpictures", domain, user) + ".jpg");
                string helpdeskPicture = HelpdeskPicture(context, request["uid"], domain, user);
                file = request["adforce"] == "1"
                    ? FirstExisting(directoryPicture, helpdeskPicture)
                    : FirstExisting(helpdeskPicture, directoryPicture);
                fallback = "~/images/user.png";
            }
            if (file == null || !File.Exists(file))
            {
                file = context.Server.MapPath(fallback);
            }
            if (!File.Exists(file))
            {
                // The product's images are not in the tree; as for the site's other images
                // (scripts/nginx-web.conf), a missing one is the blank image.
                file = context.Server.MapPath("~/images/blank.gif");
            }
            context.Response.Clear();
            context.Response.Cache.SetCacheability(HttpCacheability.Private);
            context.Response.Cache.SetExpires(DateTime.Now.AddDays(1));
            if (!File.Exists(file))
            {
                context.Response.StatusCode = 404;
                return;
            }
            context.Response.ContentType = MimeMapping.GetMimeMapping(file);
            context.Response.WriteFile(file);
        }

        private static string HelpdeskPicture(HttpContext context, string uid, string domain, string user)
        {
            object image = !string.IsNullOrEmpty(uid)
                ? DB.ExecuteScalar("SELECT img FROM htblusers WHERE userid = @userid", DB.NewDBParameter("@userid", uid))
                : DB.ExecuteScalar("SELECT img FROM htblusers WHERE userdomain = @userdomain AND username = @username", DB.NewDBParameter("@userdomain", domain), DB.NewDBParameter("@username", user));
            string name = image == null || image == DBNull.Value ? "" : Path.GetFileName(image.ToString());
            return name == "" ? null : context.Server.MapPath("~/helpdesk/userimages/" + name);
        }

        private static string FirstExisting(params string[] files)
        {
            foreach (string file in files)
            {
                if (file != null && File.Exists(file))
                {
                    return file;
                }
            }
            return null;
        }
    }
}
