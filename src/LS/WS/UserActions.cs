using System;
using System.IO;
using System.Web;
using LS.WS.Exclude;

namespace LS.WS
{
    /// <summary>
    /// UserActions.aspx: saving a helpdesk user's details (savehduser&amp;uid=...; the posted
    /// form's fields and picture) and a directory user's own picture (imgupload&amp;username=
    /// ...&amp;userdomain=...: the upload form, then the posted file as
    /// userpictures/domain/user.jpg).
    /// </summary>
    public static class UserActions
    {
        private static readonly string[] UserFields = { "name", "email", "telephone", "mobile", "fax", "company", "department", "address", "description", "info" };

        public static void Load()
        {
            HttpContext context = HttpContext.Current;
            switch (context.Request["action"])
            {
                case "savehduser":
                    context.Response.Write(SaveHelpdeskUser(context.Request).GetJson());
                    break;
                case "imgupload":
                    UploadPicture(context);
                    break;
            }
        }

        private static JsReturnObject SaveHelpdeskUser(HttpRequest request)
        {
            var result = new JsReturnObject();
            int userId;
            if (!int.TryParse(request["uid"], out userId))
            {
                result.Error = true;
                result.Emsg = Tr.Do("Unknown user");
                return result;
            }
            foreach (string field in UserFields)
            {
                if (request.Form[field] != null)
                {
                    DB.ExecuteNonQuery("UPDATE htblusers SET [" + field + "] = @value WHERE userid = @userId", DB.NewDBParameter("@value", request.Form[field]), DB.NewDBParameter("@userId", userId));
                }
            }
            // hduser.aspx posts picture=0 while no new picture was uploaded: the picture stays.
            string picture = request["picture"] == "0" ? null : request["picture"];
            if (request.Form["delimg"] == "1")
            {
                picture = "";
            }
            if (picture != null)
            {
                DB.ExecuteNonQuery("UPDATE htblusers SET img = @img WHERE userid = @userId", DB.NewDBParameter("@img", Path.GetFileName(picture)), DB.NewDBParameter("@userId", userId));
            }
            return result;
        }

        private static void UploadPicture(HttpContext context)
        {
            HttpRequest request = context.Request;
            string username = request["username"] ?? "";
            string userdomain = request["userdomain"] ?? "";
            if (request.HttpMethod != "POST" || request.Files.Count == 0)
            {
                context.Response.Write("<form method=\"post\" enctype=\"multipart/form-data\" action=\"" + HttpUtility.HtmlAttributeEncode(request.RawUrl) + "\">" +
                    General.GetCsrfHtml() + "<input type=\"file\" name=\"picture\" accept=\"image/*\"/></form>");
                return;
            }
            General.ValidateCsrf();
            var result = new JsReturnObject();
            HttpPostedFile file = request.Files[0];
            if (username == "" || file.ContentLength == 0 || !(file.ContentType ?? "").StartsWith("image/", StringComparison.OrdinalIgnoreCase))
            {
                result.Error = true;
                result.Emsg = Tr.Do("Please choose an image.");
            }
            else
            {
                string path = context.Server.MapPath("~/" + General.PathCombine("userpictures", userdomain, username) + ".jpg");
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                file.SaveAs(path);
            }
            context.Response.Write(result.GetJson());
        }
    }
}
