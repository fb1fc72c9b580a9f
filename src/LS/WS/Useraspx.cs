using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.UI.HtmlControls;
using LS.DAL;
using LS.DAL.Windows;

namespace LS.WS
{
    /// <summary>
    /// The user page (user.aspx): the user asked for (userdomain, username, email) as the
    /// directory, the local accounts of scanned computers, the helpdesk users, Office 365 and
    /// Exchange know it.
    /// </summary>
    public static class Useraspx
    {
        public static void Load(object sender, EventArgs e, HtmlHead header, ref bool existsInDatabase, ref bool hasOffice365Data, ref bool hasExchangeData,
            ref string userdomain, ref string username, ref string email, ref int hdUserId, ref string displayname, ref string ou, ref string upn,
            ref string description, ref bool isEnabled, ref string title, ref bool isLocalUser)
        {
            HttpRequest request = HttpContext.Current.Request;
            userdomain = request["userdomain"] ?? "";
            username = request["username"] ?? "";
            email = request["email"] ?? "";

            DataTable adUser = new ActiveDirectoryRepository().GetUser(userdomain, username, email);
            if (adUser.Rows.Count > 0)
            {
                DataRow row = adUser.Rows[0];
                existsInDatabase = true;
                userdomain = row.Value<string>("Userdomain");
                username = row.Value<string>("Username");
                if (string.IsNullOrEmpty(email))
                {
                    email = row.Value<string>("Email") ?? "";
                }
                displayname = row.Value<string>("Displayname");
                ou = row.Value<string>("OU");
                upn = row.Value<string>("UPN");
                description = row.Value<string>("Description");
                isEnabled = row.Value<bool>("IsEnabled");
                title = row.Value<string>("Title");
            }
            else if (new LocalUserRepository().GetLocalUser(userdomain, username).Rows.Count > 0)
            {
                existsInDatabase = true;
                isLocalUser = true;
                isEnabled = true;
            }

            DataTable hdUser = DB.ExecuteDataset("SELECT TOP 1 userid, name FROM htblusers WHERE (username = @username AND userdomain = @userdomain) OR (@hasemail = 1 AND LOWER(email) = LOWER(@email))",
                DB.NewDBParameter("@username", username), DB.NewDBParameter("@userdomain", userdomain),
                DB.NewDBParameter("@hasemail", !string.IsNullOrEmpty(email)), DB.NewDBParameter("@email", email));
            if (hdUser.Rows.Count > 0)
            {
                hdUserId = hdUser.Rows[0].Value<int>("userid");
                existsInDatabase = true;
                if (string.IsNullOrEmpty(displayname))
                {
                    displayname = hdUser.Rows[0].Value<string>("name");
                }
            }

            hasOffice365Data = new Office365Repository().GetUser(userdomain, username, email).Rows.Count > 0;
            object mailboxes = DB.ExecuteScalar("SELECT COUNT(1) FROM ExchangeMailbox WHERE @hasemail = 1 AND LOWER(PrimarySmtpAddress) = LOWER(@email)",
                DB.NewDBParameter("@hasemail", !string.IsNullOrEmpty(email)), DB.NewDBParameter("@email", email));
            hasExchangeData = mailboxes != null && mailboxes != DBNull.Value && Convert.ToInt32(mailboxes, CultureInfo.InvariantCulture) > 0;

            if (header != null)
            {
                header.Title = (string.IsNullOrEmpty(displayname) ? (userdomain == "" ? username : userdomain + "\\" + username) : displayname) + " | User";
            }
        }
    }
}
