using System;
using LS.Enums;

namespace LS.Controllers
{
    /// <summary>
    /// Writes the configuration log (tblConfigLog), which the scanning service clears after
    /// the server's Delconfigurationlogdays.
    /// </summary>
    public static class LoggingController
    {
        public static void InsertLogItem(LogAction action, string description, User user)
        {
            DB.ExecuteNonQuery("INSERT INTO tblConfigLog (Date, Username, Userdomain, Action, Description) VALUES (GETDATE(), @username, @userdomain, @action, @description)",
                DB.NewDBParameter("@username", user == null ? "" : user.UserName), DB.NewDBParameter("@userdomain", user == null ? "" : user.UserDomain),
                DB.NewDBParameter("@action", (int)action), DB.NewDBParameter("@description", description ?? ""));
        }
    }
}
