using System.Data;

namespace LS.DAL
{
    /// <summary>
    /// Reads the Exchange data the scanning service writes through its EF maps of Exchange:
    /// mailboxes (ExchangeMailbox), their statistics (TBLEXCHANGEMAILBOXSTATISTICS) and
    /// addresses, the servers (ExchangeServers), users (tsysExchangeUsers), groups and licences.
    /// </summary>
    public class ExchangeRepository
    {
        /// <summary>
        /// The largest mailboxes, those whose address is in the given domain when one is given.
        /// </summary>
        public DataTable GetFullestMailboxes(int top, string domain)
        {
            return DB.ExecuteDataset(@"SELECT TOP (@top) m.IDExchangeMailbox AS Id, m.DisplayName, m.Alias, m.RecipientType, m.RecipientTypeDetails,
    m.PrimarySmtpAddress AS EmailAddress, s.TOTALBYTES AS TotalBytes, x.assetID AS ServerAssetId, x.Name AS ExchangeServer
FROM dbo.ExchangeMailbox m
INNER JOIN dbo.TBLEXCHANGEMAILBOXSTATISTICS s ON s.SCANMAILBOXID = m.IDExchangeMailbox
INNER JOIN dbo.ExchangeServers x ON x.ID = m.IDExchangeServer
WHERE @domain = '' OR m.PrimarySmtpAddress LIKE '%@' + @domain
ORDER BY s.TOTALBYTES DESC", DB.NewDBParameter("@top", top), DB.NewDBParameter("@domain", domain ?? ""));
        }

        /// <summary>
        /// The Exchange user with the given e-mail address or account name.
        /// </summary>
        public DataTable GetUser(string username, string email)
        {
            return DB.ExecuteDataset(@"SELECT TOP 1 assetid AS UserId, serverid AS ServerId, Name, DisplayName, FirstName, LastName, SamAccountName, UserPrincipalName,
    WindowsEmailAddress, AccountDisabled, Title, Department, Company, Office, Manager, Phone, MobilePhone, City, CountryOrRegion, OrganizationalUnit,
    RecipientType, RecipientTypeDetails, IsDirSynced, CAST(WhenCreatedUTC AS datetime) AS WhenCreatedUTC, CAST(WhenChangedUTC AS datetime) AS WhenChangedUTC
FROM dbo.tsysExchangeUsers
WHERE (@email <> '' AND LOWER(WindowsEmailAddress) = LOWER(@email)) OR (@username <> '' AND LOWER(SamAccountName) = LOWER(@username))",
                DB.NewDBParameter("@username", username ?? ""), DB.NewDBParameter("@email", email ?? ""));
        }

        public DataTable GetServer(int serverId)
        {
            return DB.ExecuteDataset(@"SELECT ID AS Id, assetID AS AssetId, Name, AdminDisplayVersion, ExchangeVersion, Edition, serverRole AS ServerRole, ProductId,
    dataPath AS DataPath, CAST(WhenCreatedUTC AS datetime) AS WhenCreatedUTC, CAST(LastScanned AS datetime) AS LastScanned
FROM dbo.ExchangeServers WHERE ID = @serverId", DB.NewDBParameter("@serverId", serverId));
        }

        public DataTable GetUserLicenses(int userId)
        {
            return DB.ExecuteDataset(@"SELECT l.id AS LicenseId, l.licensename AS LicenseName FROM dbo.exchangelicense l
INNER JOIN dbo.ExchangeLicenseExchangeUser u ON u.ExchangeLicense_Id = l.id WHERE u.ExchangeUser_Id = @userId ORDER BY l.licensename", DB.NewDBParameter("@userId", userId));
        }

        /// <summary>
        /// The mailboxes of a server whose primary address is the given one.
        /// </summary>
        public DataTable GetMailboxes(int serverId, string email)
        {
            return DB.ExecuteDataset(@"SELECT m.IDExchangeMailbox AS Id, m.DisplayName, m.Alias, m.RecipientType, m.RecipientTypeDetails, m.PrimarySmtpAddress AS EmailAddress,
    ISNULL(s.TOTALBYTES, 0) AS TotalBytes, ISNULL(s.TOTALITEMSIZE, '') AS Size, m.IsMailboxEnabled, m.JournalRecipient, m.UMEnabled, m.OWAEnabled, m.ActiveSyncEnabled,
    CAST(m.WhenMailboxCreated AS datetime) AS WhenMailboxCreated
FROM dbo.ExchangeMailbox m LEFT OUTER JOIN dbo.TBLEXCHANGEMAILBOXSTATISTICS s ON s.SCANMAILBOXID = m.IDExchangeMailbox
WHERE m.IDExchangeServer = @serverId AND LOWER(m.PrimarySmtpAddress) = LOWER(@email) ORDER BY m.DisplayName",
                DB.NewDBParameter("@serverId", serverId), DB.NewDBParameter("@email", email ?? ""));
        }

        public DataTable GetMailboxAddresses(int mailboxId)
        {
            return DB.ExecuteDataset("SELECT address FROM dbo.exchangemailboxaddress WHERE mailboxid = @mailboxId ORDER BY id", DB.NewDBParameter("@mailboxId", mailboxId));
        }

        public DataTable GetUserGroups(int userId)
        {
            return DB.ExecuteDataset(@"SELECT g.Id AS GroupId, g.Name, g.DisplayName, g.GroupType, g.RecipientTypeDetails, g.OrganizationalUnit, g.DistinguishedName,
    g.IsDirSynced, g.WhenCreatedUTC, g.WhenChangedUTC
FROM dbo.ExchangeGroups g INNER JOIN dbo.exchangegroupmembers m ON m.groupid = g.Id WHERE m.userid = @userId ORDER BY g.Name", DB.NewDBParameter("@userId", userId));
        }
    }
}
