using System.Data;

namespace LS.DAL
{
    /// <summary>
    /// Reads the Office 365 tenants the scanning service writes through its Office365 maps
    /// (Office365Organizations, CUST_AZURE_USERS, Office365Domains, Office365License with
    /// Office365licenseUser, Office365AssignedPlans, Office365Group with Office365GroupUser,
    /// Office365Mailboxes) and the scan time of the Office 365 scanning targets (tblSSOffice365).
    /// Users are linked to directory users (tblADusers) by user principal name.
    /// </summary>
    public class Office365Repository
    {
        private const string UserSelect = @"SELECT u.*, ad.Userdomain, ad.Username, manager.Userdomain AS ManagerUserdomain, manager.Username AS ManagerUsername, managerUser.DisplayName AS ManagerDisplayName
            FROM CUST_AZURE_USERS u
            LEFT OUTER JOIN tblADusers ad ON ad.UPN = u.UserPrincipalName
            LEFT OUTER JOIN CUST_AZURE_USERS managerUser ON managerUser.UserPrincipalName = u.ManagerUpn AND managerUser.OrganizationId = u.OrganizationId
            LEFT OUTER JOIN tblADusers manager ON manager.UPN = u.ManagerUpn";

        public DataTable GetOrganizationByTenantId(string tenantId)
        {
            return DB.ExecuteDataset("SELECT * FROM Office365Organizations WHERE CONVERT(nvarchar(36), TenantId) = @tenantid", DB.NewDBParameter("@tenantid", tenantId));
        }

        public DataTable GetOrganizationById(int organizationId)
        {
            return DB.ExecuteDataset("SELECT * FROM Office365Organizations WHERE Id = @id", DB.NewDBParameter("@id", organizationId));
        }

        public DataTable GetLastScan()
        {
            return DB.ExecuteDataset("SELECT MAX(LastScanned) AS LastScanned FROM tecit.tblSSOffice365");
        }

        public DataTable GetUsers(int organizationId)
        {
            return DB.ExecuteDataset(UserSelect + " WHERE u.OrganizationId = @organizationid ORDER BY u.DisplayName", DB.NewDBParameter("@organizationid", organizationId));
        }

        /// <summary>
        /// The user with the given e-mail address or user principal name, or the one linked to
        /// the directory user.
        /// </summary>
        public DataTable GetUser(string userdomain, string username, string email)
        {
            return DB.ExecuteDataset(UserSelect + " WHERE (@hasemail = 1 AND (LOWER(u.Mail) = LOWER(@email) OR LOWER(u.UserPrincipalName) = LOWER(@email))) OR (ad.Userdomain = @userdomain AND ad.Username = @username)",
                DB.NewDBParameter("@hasemail", !string.IsNullOrEmpty(email)), DB.NewDBParameter("@email", email ?? ""),
                DB.NewDBParameter("@userdomain", userdomain ?? ""), DB.NewDBParameter("@username", username ?? ""));
        }

        public DataTable GetDomains(int organizationId)
        {
            return DB.ExecuteDataset("SELECT DomainName, AuthenticationageType AS AuthenticationType, IsAdminManaged, IsDefault, IsInitial, IsRoot, IsVerified, SupportedServices, State, AvailabilityStatus FROM Office365Domains WHERE OrganizationId = @organizationid ORDER BY DomainName",
                DB.NewDBParameter("@organizationid", organizationId));
        }

        public DataTable GetLicenses(int userId)
        {
            return DB.ExecuteDataset(@"SELECT l.ID AS LicenseId, l.SkuPartNumber, l.ConsumedUnits, l.PrepaidUnitsEnabled, l.PrepaidUnitsSuspended, l.PrepaidUnitsWarning, l.AppliesTo, l.CapabilityStatus
                FROM Office365License l INNER JOIN Office365licenseUser lu ON lu.OfflineLicenseID = l.ID WHERE lu.OfflineUserID = @userid ORDER BY l.SkuPartNumber",
                DB.NewDBParameter("@userid", userId));
        }

        public DataTable GetAssignedPlans(int userId)
        {
            return DB.ExecuteDataset("SELECT Service, CapabilityStatus, AssignedTimestamp AS AssignedTimeStamp FROM Office365AssignedPlans WHERE UserId = @userid ORDER BY Service",
                DB.NewDBParameter("@userid", userId));
        }

        public DataTable GetGroups(int userId)
        {
            return DB.ExecuteDataset(@"SELECT g.Office365GroupObjectId AS GroupId, g.Name AS DisplayName, g.Description, g.MailEnabled, g.SecurityEnabled, g.Mail, g.MailNickname, g.ProxyAddresses
                FROM Office365Group g INNER JOIN Office365GroupUser gu ON gu.Office365GroupObjectId = g.ID WHERE gu.Office365UserObjectId = @userid ORDER BY g.Name",
                DB.NewDBParameter("@userid", userId));
        }

        public DataTable GetMailboxes(int organizationId, string userPrincipalName)
        {
            return DB.ExecuteDataset("SELECT DisplayName, PrimaryEmail, EmailAddresses, Alias, RecipientType, RecipientTypeDetails, UserPrincipalName FROM passivenetworkscanning.Office365Mailboxes WHERE OrganizationID = @organizationid AND UserPrincipalName = @upn",
                DB.NewDBParameter("@organizationid", organizationId), DB.NewDBParameter("@upn", userPrincipalName ?? ""));
        }
    }
}
