using System.Data;

namespace LS.DAL
{
    /// <summary>
    /// Reads the Exchange data the scanning service writes through its EF maps of Exchange:
    /// mailboxes (ExchangeMailbox), their statistics (TBLEXCHANGEMAILBOXSTATISTICS) and the
    /// servers (ExchangeServers).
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
    }
}
