using System;
using System.Data;
using System.Globalization;
using System.Net;
using System.Net.NetworkInformation;
using System.Web;
using System.Web.UI.WebControls;
using LS.Entities;
using LS.WS.Exclude;

namespace LS.WS
{
    /// <summary>
    /// The login form (login.aspx): its layout (weblogin), the last login of this browser (the
    /// settings cookie) and the sign-in with a Windows account, checked against its domain, or as
    /// the built-in admin when weblogin allows it (adminlogin).
    /// </summary>
    public static class Login
    {
        private const string LoginReturnKey = "loginreturn";

        /// <summary>
        /// Fills the login page: adminlogin, the layout row, the previous login (domain, user,
        /// display name, picture version), the web server's domain and host name.
        /// </summary>
        public static void Load(object sender, EventArgs e, ref bool adminlogin, ref DataRow customlayout, ref string[] previouslogin, ref string thisdomain, ref bool indomain, ref string hostname, ref bool oldwebbrowser)
        {
            // The page shows the logo (weblogin.logo, which the login settings page sets) as loginlogo.
            DataTable layout = DB.ExecuteDataset("SELECT TOP 1 *, logo AS loginlogo FROM weblogin ORDER BY id");
            if (layout.Rows.Count == 0)
            {
                layout.Rows.Add(layout.NewRow());
            }
            customlayout = layout.Rows[0];
            adminlogin = layout.Columns.Contains("adminlogin") && customlayout["adminlogin"] != DBNull.Value && Convert.ToBoolean(customlayout["adminlogin"], CultureInfo.InvariantCulture);

            HttpCookie cookie = General.GetUserCookie();
            previouslogin[0] = cookie.Values["lastdomain"];
            previouslogin[1] = cookie.Values["lastuser"];
            previouslogin[2] = cookie.Values["lastname"];
            previouslogin[3] = cookie.Values["lastimage"];

            string domain = IPGlobalProperties.GetIPGlobalProperties().DomainName ?? "";
            indomain = domain != "";
            thisdomain = indomain ? domain.Split('.')[0].ToUpperInvariant() : "";
            hostname = Dns.GetHostName();
            oldwebbrowser = User.Current().IsBrowserDeprecated;
        }

        /// <summary>
        /// Signs in with the typed name ("DOMAIN\user", "user@domain", a user of the server's
        /// domain, or "admin" for the built-in admin) and the password of the form's password box;
        /// on success the session's user is set and the browser goes back to the page that sent
        /// it to the login, else the validator shows the error.
        /// </summary>
        public static void LoginBtnClick(object sender, EventArgs e, TextBox name, CustomValidator validator, bool adminlogin)
        {
            HttpContext context = HttpContext.Current;
            string typed = (name.Text ?? "").Trim();
            string password = context.Request.Form["PasswordTextBox"] ?? "";
            User user;
            if (string.Equals(typed, "admin", StringComparison.OrdinalIgnoreCase))
            {
                if (!adminlogin)
                {
                    Fail(context, validator, Tr.Do("The built-in admin account is disabled."));
                    return;
                }
                user = User.Load(User.BuiltInAdminDomain, User.BuiltInAdminName, true);
            }
            else
            {
                string output = "";
                JsReturnObject check = UserValidator.ValidateCredentials(typed, password, ref output);
                if (check.Error)
                {
                    Fail(context, validator, Tr.Do("Invalid login credentials!"));
                    return;
                }
                string domain;
                string username;
                SplitName(typed, out domain, out username);
                user = User.Load(domain, username, true);
            }
            context.Session[User.SessionKey] = user;
            context.Session["loginerror"] = null;

            HttpCookie cookie = General.GetUserCookie();
            cookie.Values["lastdomain"] = user.UserDomain;
            cookie.Values["lastuser"] = user.UserName;
            cookie.Values["lastname"] = user.Displayname;
            cookie.Values["lastimage"] = HelpdeskActions.GetUserImageVersion(user.UserId.ToString(CultureInfo.InvariantCulture), user.UserDomain, user.UserName).Replace("&v=", "");
            cookie.Expires = DateTime.Now.AddYears(1);
            context.Response.Cookies.Add(cookie);

            string back = context.Session[LoginReturnKey] as string;
            context.Session[LoginReturnKey] = null;
            context.Response.Redirect(string.IsNullOrEmpty(back) || back.IndexOf("login.aspx", StringComparison.OrdinalIgnoreCase) >= 0 ? General.PathPrefix() : back);
        }

        private static void Fail(HttpContext context, CustomValidator validator, string message)
        {
            validator.IsValid = false;
            validator.ErrorMessage = message;
            context.Session["loginerror"] = message;
        }

        private static void SplitName(string typed, out string domain, out string username)
        {
            int slash = typed.IndexOf('\\');
            int at = typed.IndexOf('@');
            if (slash >= 0)
            {
                domain = typed.Substring(0, slash);
                username = typed.Substring(slash + 1);
            }
            else if (at >= 0)
            {
                domain = typed.Substring(at + 1).Split('.')[0];
                username = typed.Substring(0, at);
            }
            else
            {
                string serverDomain = IPGlobalProperties.GetIPGlobalProperties().DomainName ?? "";
                domain = serverDomain.Split('.')[0];
                username = typed;
            }
            domain = domain.ToUpperInvariant();
        }
    }
}
