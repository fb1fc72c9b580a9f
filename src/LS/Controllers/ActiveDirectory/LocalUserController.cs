using System.Data;
using LS.DAL;
using LS.DAL.Windows;
using LS.Models.ActiveDirectory;

namespace LS.Controllers.ActiveDirectory
{
    /// <summary>
    /// The local account of a Windows computer shown for a user that is not in the directory.
    /// </summary>
    public class LocalUserController
    {
        private readonly LocalUserRepository _repository;

        public LocalUserController(LocalUserRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// The local user named username on the computer named userdomain, or null.
        /// </summary>
        public LocalUser GetLocalUser(string userdomain, string username)
        {
            DataTable user = _repository.GetLocalUser(userdomain, username);
            if (user.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = user.Rows[0];
            string sid = row.Value<string>("SID");
            return new LocalUser
            {
                AssetId = row.Value<int?>("AssetID"),
                Name = row.Value<string>("Name"),
                Fullname = row.Value<string>("Fullname"),
                Disabled = row.Value<bool?>("Disabled"),
                Lockout = row.Value<bool?>("Lockout"),
                PasswordChangeable = row.Value<bool?>("PasswordChangeable"),
                PasswordExpires = row.Value<bool?>("PasswordExpires"),
                PasswordRequired = row.Value<bool?>("PasswordRequired"),
                Sid = sid,
                Status = row.Value<string>("Status"),
                BuildInAdmin = sid != null && sid.EndsWith("-500")
            };
        }
    }
}
