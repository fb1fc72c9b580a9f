using System.Data;
using LS.Enums;

namespace LS.DAL
{
    /// <summary>
    /// Reads the directory data the scanning service writes: users (tblADusers, one row per
    /// directory object of tblADObjects), their extra values (AD_PROPERTIES), the groups they are
    /// in (TsysADrelation, parent = group, child = member), when they were last scanned
    /// (TsysADobject) and the Windows computers they logged on to (tblCPlogoninfo).
    /// A user is found by domain and name, or by e-mail address when one is given.
    /// </summary>
    public class ActiveDirectoryRepository
    {
        private const string UserFilter = "((tblADusers.Userdomain = @userdomain AND tblADusers.Username = @username) OR (@hasemailparam = 1 AND LOWER(tblADusers.Email) = LOWER(@email)))";

        private static IDbDataParameter[] UserParameters(string userdomain, string username, string email)
        {
            return new IDbDataParameter[]
            {
                DB.NewDBParameter("@userdomain", userdomain ?? ""),
                DB.NewDBParameter("@username", username ?? ""),
                DB.NewDBParameter("@hasemailparam", !string.IsNullOrEmpty(email)),
                DB.NewDBParameter("@email", email ?? "")
            };
        }

        /// <summary>
        /// The user's row of tblADusers with lastScanned of TsysADobject.
        /// </summary>
        public DataTable GetUser(string userdomain, string username, string email)
        {
            return DB.ExecuteDataset("SELECT TOP 1 tblADusers.*, TsysADobject.lastScanned FROM tblADusers LEFT OUTER JOIN TsysADobject ON TsysADobject.ID = tblADusers.ADObjectId WHERE " + UserFilter,
                UserParameters(userdomain, username, email));
        }

        /// <summary>
        /// The telephone columns and notes (Info) of the user.
        /// </summary>
        public DataTable GetPhoneUserData(string userdomain, string username, string email)
        {
            return DB.ExecuteDataset("SELECT TOP 1 tblADusers.Telephone, tblADusers.HomePhone AS Homephone, tblADusers.Mobile, tblADusers.IpPhone, tblADusers.Fax, tblADusers.Pager, tblADusers.Info FROM tblADusers WHERE " + UserFilter,
                UserParameters(userdomain, username, email));
        }

        /// <summary>
        /// The extra values of the user's directory object whose type is between the given
        /// ones, in the order they were stored.
        /// </summary>
        public DataTable GetProperties(string userdomain, string username, string email, AdPropertyType firstType, AdPropertyType lastType)
        {
            IDbDataParameter[] user = UserParameters(userdomain, username, email);
            return DB.ExecuteDataset(@"SELECT AD_PROPERTIES.Id, AD_PROPERTIES.TypeID, AD_PROPERTIES.AdObjectID, AD_PROPERTIES.Value FROM AD_PROPERTIES
                WHERE AD_PROPERTIES.TypeID BETWEEN @firsttype AND @lasttype
                AND AD_PROPERTIES.AdObjectID = (SELECT TOP 1 tblADusers.ADObjectId FROM tblADusers WHERE " + UserFilter + @")
                ORDER BY AD_PROPERTIES.Id",
                user[0], user[1], user[2], user[3], DB.NewDBParameter("@firsttype", (int)firstType), DB.NewDBParameter("@lasttype", (int)lastType));
        }

        /// <summary>
        /// The groups of a directory object.
        /// </summary>
        public DataTable GetGroups(int adObjectId)
        {
            return DB.ExecuteDataset(@"SELECT tblADGroups.ADObjectId, tblADGroups.Name, tblADGroups.Description, tblADGroups.GroupType FROM TsysADrelation
                INNER JOIN tblADGroups ON tblADGroups.ADObjectId = TsysADrelation.parentId
                WHERE TsysADrelation.childId = @adobjectid ORDER BY tblADGroups.Name", DB.NewDBParameter("@adobjectid", adObjectId));
        }

        /// <summary>
        /// Domain, name and display name of the manager of the user's directory object.
        /// </summary>
        public DataTable GetManager(int managerAdObjectId)
        {
            return DB.ExecuteDataset("SELECT TOP 1 tblADusers.Userdomain, tblADusers.Username, tblADusers.Displayname FROM tblADusers WHERE tblADusers.ADObjectId = @adobjectid",
                DB.NewDBParameter("@adobjectid", managerAdObjectId));
        }

        /// <summary>
        /// The users whose manager is the given user.
        /// </summary>
        public DataTable GetUnderlings(string userdomain, string username)
        {
            return DB.ExecuteDataset(@"SELECT underling.Userdomain, underling.Username, underling.Displayname FROM tblADusers underling
                INNER JOIN tblADusers manager ON manager.ADObjectId = underling.ManagerADObjectId
                WHERE manager.Userdomain = @userdomain AND manager.Username = @username
                ORDER BY underling.Displayname, underling.Username",
                DB.NewDBParameter("@userdomain", userdomain), DB.NewDBParameter("@username", username));
        }

        /// <summary>
        /// The last 50 Windows computers the user logged on to, latest first: AssetID,
        /// AssetUnique, OS, SP, Domain, lastlogon and Description.
        /// </summary>
        public DataTable GetLastComputerLogons(string userdomain, string username)
        {
            return DB.ExecuteDataset(@"SELECT TOP 50 tblAssets.AssetID, tblAssets.AssetUnique, tsysOS.OSname AS OS, tblAssets.SP, tblAssets.Domain, MAX(tblCPlogoninfo.logontime) AS lastlogon, tblAssets.Description
                FROM tblCPlogoninfo
                INNER JOIN tblAssets ON tblAssets.AssetID = tblCPlogoninfo.AssetID
                LEFT OUTER JOIN tsysOS ON tsysOS.OScode = tblAssets.OScode
                WHERE tblCPlogoninfo.Domain = @userdomain AND tblCPlogoninfo.Username = @username
                GROUP BY tblAssets.AssetID, tblAssets.AssetUnique, tsysOS.OSname, tblAssets.SP, tblAssets.Domain, tblAssets.Description
                ORDER BY MAX(tblCPlogoninfo.logontime) DESC",
                DB.NewDBParameter("@userdomain", userdomain ?? ""), DB.NewDBParameter("@username", username ?? ""));
        }

        /// <summary>
        /// The domains that hold directory users.
        /// </summary>
        public DataTable GetAllUserdomains()
        {
            return DB.ExecuteDataset("SELECT DISTINCT tblADusers.Userdomain FROM tblADusers WHERE tblADusers.Userdomain <> '' ORDER BY tblADusers.Userdomain");
        }

        /// <summary>
        /// One page (the request's "page" and "display" values) of the directory users whose
        /// name starts with the filter, with the given columns of tblADusers, in a domain or all
        /// domains (empty). ous lists the users' OUs instead, groups the AD groups (whose name
        /// starts with the filter); both in a column SAMAccountName, groups also with
        /// DistinguishedName. pageInfo receives the page and the number of matching rows.
        /// </summary>
        public DataTable GetUsersList(string filter, System.Collections.Generic.List<string> columns, string domain, out Models.PageInfo pageInfo, bool ous = false, bool groups = false)
        {
            System.Web.HttpRequest request = System.Web.HttpContext.Current.Request;
            int page;
            int rows;
            if (!int.TryParse(request["page"], out page) || page < 1)
            {
                page = 1;
            }
            if (!int.TryParse(request["display"], out rows) || rows < 1)
            {
                rows = AppSettings.Current().MaxQueryRowsForPage;
            }
            pageInfo = new Models.PageInfo(page, rows);
            string select;
            string from;
            string order;
            if (ous)
            {
                select = "DISTINCT tblADusers.OU AS SAMAccountName";
                from = "tblADusers WHERE tblADusers.OU <> '' AND (@filter IS NULL OR LOWER(tblADusers.OU) LIKE @filter) AND (@domain = '' OR tblADusers.Userdomain = @domain)";
                order = "SAMAccountName";
            }
            else if (groups)
            {
                select = "tblADObjects.DistinguishedName, tblADObjects.sAMAccountName AS SAMAccountName";
                from = "tblADGroups INNER JOIN tblADObjects ON tblADObjects.ADObjectID = tblADGroups.ADObjectId WHERE (@filter IS NULL OR LOWER(tblADObjects.sAMAccountName) LIKE @filter) AND (@domain = '' OR tblADObjects.Domain = @domain)";
                order = "SAMAccountName";
            }
            else
            {
                var selected = new System.Collections.Generic.List<string>();
                foreach (string column in columns ?? new System.Collections.Generic.List<string> { "Username", "Displayname", "Userdomain" })
                {
                    selected.Add("tblADusers.[" + column.Replace("]", "]]") + "]");
                }
                select = string.Join(", ", selected);
                from = "tblADusers WHERE (@filter IS NULL OR LOWER(tblADusers.Username) LIKE @filter OR LOWER(tblADusers.Displayname) LIKE @filter) AND (@domain = '' OR tblADusers.Userdomain = @domain)";
                order = "tblADusers.Username";
            }
            IDbDataParameter[] parameters =
            {
                DB.NewDBParameter("@filter", string.IsNullOrEmpty(filter) ? null : filter + "%"),
                DB.NewDBParameter("@domain", domain ?? ""),
                DB.NewDBParameter("@skip", (page - 1) * rows),
                DB.NewDBParameter("@take", rows)
            };
            object total = DB.ExecuteScalar("SELECT COUNT(*) FROM (SELECT " + select + " FROM " + from + ") x", parameters);
            pageInfo.TotalRows = total == null || total == System.DBNull.Value ? 0 : System.Convert.ToInt32(total, System.Globalization.CultureInfo.InvariantCulture);
            return DB.ExecuteDataset("SELECT " + select + " FROM " + from + " ORDER BY " + order + " OFFSET @skip ROWS FETCH NEXT @take ROWS ONLY", parameters);
        }
    }
}
