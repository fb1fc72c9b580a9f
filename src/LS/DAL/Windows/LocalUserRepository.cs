using System.Data;

namespace LS.DAL.Windows
{
    /// <summary>
    /// Reads the local accounts of scanned Windows computers (tblUsers). A local user's domain
    /// is the name of its computer.
    /// </summary>
    public class LocalUserRepository
    {
        public DataTable GetLocalUser(string userdomain, string username)
        {
            return DB.ExecuteDataset(@"SELECT TOP 1 tblUsers.AssetID, tblUsers.Name, tblUsers.Fullname, tblUsers.Disabled, tblUsers.Lockout, tblUsers.PasswordChangeable,
                tblUsers.PasswordExpires, tblUsers.PasswordRequired, tblUsers.SID, tblUsers.Status
                FROM tblUsers INNER JOIN tblAssets ON tblAssets.AssetID = tblUsers.AssetID
                WHERE tblAssets.AssetName = @userdomain AND tblUsers.Name = @username",
                DB.NewDBParameter("@userdomain", userdomain ?? ""), DB.NewDBParameter("@username", username ?? ""));
        }
    }
}
