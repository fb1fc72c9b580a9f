/*
 * Caches email accounts, each with its aliases, as HtblEmailAccountsCachedRow entries with an int
 * ID, through the SimpleDataCache hooks. LoadData reads the account rows and, on the same
 * connection, runs one alias query per account, storing each result table in an added Aliases
 * column. CreateData turns a row into a cached row. IsValid checks the password key hash, decodes
 * the stored passwords in place and passes the row to MailConfig.TestEmailSettings. An account
 * whose key hash doesn't match the configured one is disabled in the database and rejected.
 */
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;
using System;
using System.Data;
using System.Linq;
using static PrineMex.BL.Mailing.MailConfig;

namespace PrineMex.BL.DatabaseCache
{
    public class HtblEmailAccountsCache : SimpleDataCache<int, HtblEmailAccountsCachedRow>
    {
        /// <summary>
        /// Supplies the expected key hash, the password decoder and the current-date SQL text that
        /// IsValid uses.
        /// </summary>
        private readonly IScanConfig scanConfig;
        private readonly IDB db;

        public HtblEmailAccountsCache(IScanConfig scanConfig, IDB db)
        {
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.db = db ?? throw new ArgumentNullException(nameof(db));
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            using (var table = this.db.ExecuteDataset(conn, "usp_HtblEmailAccputWc_electCached"))
            {
                //'Add Aliases column to table.
                table.Columns.Add("Aliases", typeof(DataTable));

                // Runs one extra query per account, so N accounts cost N+1 queries; each alias
                // result is stored whole as the cell value of the DataTable-typed Aliases column.
                foreach (DataRow row in table.Rows)
                {
                    row["Aliases"] = this.db.ExecuteDataset(conn,
                        "usp_HtblEmailAccountAliases_SelectByID",
                        this.db.NewDBParameter("@idHtblEmailAccounts", row["ID"]));
                }

                return table;
            }
        }

        /// <summary>
        /// Text columns are trimmed. The three folder columns are split on ';', so "INBOX;Work"
        /// gives two folders and a value with no ';' gives one. The protocol bytes are cast
        /// straight to the enums, so a byte with no named member is kept as a bare enum value.
        /// </summary>
        protected override HtblEmailAccountsCachedRow CreateData(DataRow data)
        {
            return new HtblEmailAccountsCachedRow(
                Utils.FixDbNullInt(data["ID"]),
                Utils.FixDbNull<string>(data["address"]).Trim(),
                Utils.FixDbNull<string>(data["DisplayName"]),
                Utils.FixDbNullInt(data["SSLIncoming"]),
                Utils.FixDbNull<bool>(data["AuthenticationIncoming"]),
                Utils.FixDbNull<string>(data["UsernameIncoming"]).Trim(),
                Utils.FixDbNull<string>(data["PasswordIncoming"]).Trim(),
                Utils.FixDbNull<string>(data["ServerIncoming"]).Trim(),
                Utils.FixDbNullInt(data["ServerPortIncoming"]),
                Utils.FixDbNullInt(data["SSLOutgoing"]),
                Utils.FixDbNull<bool>(data["AuthenticationOutgoing"]),
                Utils.FixDbNull<string>(data["UsernameOutgoing"]).Trim(),
                Utils.FixDbNull<string>(data["UsernameOutgoing"]).Trim(),
                Utils.FixDbNull<string>(data["PasswordOutgoing"]).Trim(),
                Utils.FixDbNull<string>(data["ServerOutgoing"]).Trim(),
                Utils.FixDbNullInt(data["ServerPortOutgoing"]),
                Utils.FixDbNullNullableInt(data["PasswordKeyHash"]),
                Utils.FixDbNull<bool>(data["Default"]),
                Utils.FixDbNull<bool>(data["NoIncoming"]),
                Utils.FixDbNull<bool>(data["NoOutgoing"]),
                Utils.FixDbNull<DataTable>(data["Aliases"]).AsEnumerable().Select(row => new EmailAccountAlias
                {
                    ID = Utils.FixDbNullInt(row["ID"]),
                    Address = Utils.FixDbNull<string>(row["Alias"]).Trim(),
                    EmailAccountID = Utils.FixDbNullInt(row["idHtblEmailAccounts"])
                }),
                Utils.FixDbNull<string>(data["InboxFolder"]).Split(';'),
                Utils.FixDbNull<string>(data["ArchiveFolder"]).Split(';'),
                Utils.FixDbNull<string>(data["TrashFolder"]).Split(';'),
                (EmailAccount.MailProtocol)Utils.FixDbNull<byte>(data["Protocol"]),
                (EmailAccount.OutgoingMailProtocol)Utils.FixDbNull<byte>(data["ProtocolOutgoing"])
            );
        }

        /// <summary>
        /// Both the incoming and the outgoing password are compared against the same
        /// PasswordKeyHash, so one stored key hash covers both passwords.
        /// </summary>
        protected override bool IsValid(HtblEmailAccountsCachedRow data)
        {
            // The incoming side is checked first. On a mismatch the method returns before the
            // outgoing side is looked at.
            if (data.AuthenticationIncoming)
            {
                //Controleren of het wachtwoord decode bare is.
                if (data.PasswordKeyHash != this.scanConfig.CredentialEncryptionHash)
                {
                    Logging.Info("EmailAccont has wrong encryption key. Ingoing!");
                    // Disables the account and stores the error code as a parameter.
                    // GetCurrentDateSql is SQL text rather than a value, so it is concatenated
                    // into the statement.
                    this.db.ExecuteNonQuery(
                        "UPDATE HtblEmailAccounts SET Enabled = 0, sLastError = @sLastError, sLastErrorDate = " +
                        this.scanConfig.SqlRepository.GetCurrentDateSql +
                        " WHERE ID = @ID",
                        this.db.NewDBParameter("@sLastError", EmailAccount.EmailError.wrongEncryptionKey),
                        this.db.NewDBParameter("@ID", data.ID));
                    return false;
                }
                // Overwrites the stored password on the cached object itself, so later readers of
                // this entry get the decoded value.
                data.PasswordIncoming = this.scanConfig.CredentialEncryption.DecodePassword(data.PasswordIncoming, data.PasswordKeyHash);
            }

            if (data.AuthenticationOutgoing)
            {
                //Controleren of het wachtwoord decode bare is.
                if (data.PasswordKeyHash != this.scanConfig.CredentialEncryptionHash)
                {
                    Logging.Info("EmailAccont has wrong encryption key. Incoming!");
                    this.db.ExecuteNonQuery(
                        "UPDATE HtblEmailAccounts SET Enabled = 0, sLastError = @sLastError, sLastErrorDate = " +
                        this.scanConfig.SqlRepository.GetCurrentDateSql +
                        " WHERE ID = @ID",
                        this.db.NewDBParameter("@sLastError", EmailAccount.EmailError.wrongEncryptionKey),
                        this.db.NewDBParameter("@ID", data.ID));
                    return false;
                }
                data.PasswordOutgoing = this.scanConfig.CredentialEncryption.DecodePassword(data.PasswordOutgoing, data.PasswordKeyHash);
            }

            // Reached only after every password whose authentication flag is set has been decoded.
            Mailing.MailConfig.TestEmailSettings(data);

            return true;
        }
    }
}
