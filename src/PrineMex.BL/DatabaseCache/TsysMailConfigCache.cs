/*
 * Caches SMTP settings read through cGetTsysMailConfig for the server named by the injected scan
 * configuration, one row per integer ID. CreateData copies each column through the Utils.FixDbNull
 * helpers, so nullable fields can stay null, and the row constructor turns the password into a
 * SecureString. IsValid compares each authenticating row's password key hash with the
 * configuration's CredentialEncryptionHash and reports a mismatch as invalid. The scan
 * configuration is set once at construction and is used by both LoadData and IsValid.
 */
using System;
using System.Data;
using System.Security;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Strings;
using PrineMex.DL.Infrastructure;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysMailConfigCache : SimpleDataCache<int, TsysMailConfigCachedRow>
    {
        /// <summary>
        /// Supplies both the server value sent to the procedure and the hash that IsValid compares
        /// against. Its properties are read at each call, not when the cache is built.
        /// </summary>
        private readonly IScanConfig m_scanConfig;
        public TsysMailConfigCache(IScanConfig scanConfig)
        {
            m_scanConfig = scanConfig;
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            const string Procedure = "cGetTsysMailConfig";
            // The single parameter, thisserver, carries ThisServer as it reads at load time.
            IDbDataParameter[] parameters = new[] { DB.Instance.NewDBParameter("thisserver", m_scanConfig.ThisServer) };
            return DB.Instance.ExecuteDataset(conn, Procedure, parameters);
        }

        protected override TsysMailConfigCachedRow CreateData(DataRow data)
        {
            int id = Utils.FixDbNullInt(data["ID"]);
            int smtpPort = Utils.FixDbNullInt(data["smtpPort"]);
            // The smtpSSL column is read as a byte and widened to int, so SmtpSsl always lies
            // between 0 and 255.
            int smtpSsl = Utils.FixDbNull<byte>(data["smtpSSL"]);
            int error = Utils.FixDbNullInt(data["error"]);

            string smtpServer = Utils.FixDbNull<string>(data["smtpServer"]);
            string smtpFrom = Utils.FixDbNull<string>(data["smtpFrom"]);
            string smtpFromDisplay = Utils.FixDbNull<string>(data["smtpFromDisplay"]);
            bool smtpAuthenticate = Utils.FixDbNull<bool>(data["smtpAuthenticate"]);
            string smtpUsername = Utils.FixDbNull<string>(data["smtpUsername"]);
            string smtpPassword = Utils.FixDbNull<string>(data["smtpPassword"]);
            // The key hash stays nullable, so a missing value remains distinct from any real hash
            // in the comparison made by IsValid.
            int? smtpPasswordKeyHash = Utils.FixDbNullNullableInt(data["smtpPasswordKeyHash"]);

            bool? mailNow = Utils.FixDbNull<bool?>(data["mailNow"]);
            bool? sendAlertReports = Utils.FixDbNull<bool?>(data["sendAlertReports"]);
            bool? sendEventAlerts = Utils.FixDbNull<bool?>(data["sendEventAlerts"]);
            DateTime? lastMailed = Utils.FixDbNullNullableDateTime(data["lastMailed"]);
            DateTime? lastTried = Utils.FixDbNullNullableDateTime(data["lasttried"]);
            var protocol = Utils.FixDbNull<AlertProtocol>(data["protocol"]);
            return new TsysMailConfigCachedRow(id, smtpServer, smtpPort, smtpFrom, smtpFromDisplay, smtpAuthenticate, smtpUsername, smtpPassword, smtpPasswordKeyHash, smtpSsl, mailNow, sendAlertReports, sendEventAlerts, lastMailed, error, lastTried, protocol);
        }

        protected override bool IsValid(TsysMailConfigCachedRow data)
        {
            // Only rows with SmtpAuthenticate set are checked. Comparing an int? with an int
            // treats null as unequal to every number. A stored hash of null against a configured
            // hash of 7 makes the condition true and the row invalid, while 7 against 7 passes.
            // Rows without authentication pass whatever hash they hold.
            if (data.SmtpAuthenticate && data.SmtpPasswordKeyHash != m_scanConfig.CredentialEncryptionHash)
            {
                return false;
            }
            return true;
        }
    }

    public class TsysMailConfigCachedRow : ICachedData<int>
    {
        public TsysMailConfigCachedRow(int id, string smtpServer, int smtpPort, string smtpFrom, string smtpFromDisplay, bool smtpAuthenticate, string smtpUsername, string smtpPassword, int? smtpPasswordKeyHash, int smtpSsl, bool? mailNow, bool? sendAlertReports, bool? sendEventAlerts, DateTime? lastMailed, int error, DateTime? lastTried, AlertProtocol protocol)
        {
            ID = id;
            SmtpServer = smtpServer;
            SmtpPort = smtpPort;
            SmtpFrom = smtpFrom;
            SmtpAuthenticate = smtpAuthenticate;
            SmtpUsername = smtpUsername;
            // A null password is swapped for an empty string, so both cases go through
            // StringToSecureString.
            SmtpPassword = smtpPassword == null ? string.Empty.StringToSecureString() : smtpPassword.StringToSecureString();
            SmtpPasswordKeyHash = smtpPasswordKeyHash;
            SmtpSsl = smtpSsl;
            SmtpFromDisplay = smtpFromDisplay;
            MailNow = mailNow;
            SendAlertReports = sendAlertReports;
            SendEventAlerts = sendEventAlerts;
            LastMailed = lastMailed;
            Error = error;
            LastTried = lastTried;
            Protocol = protocol;
        }

        public int ID { get; private set; }

        public string SmtpServer { get; private set; }

        public int SmtpPort { get; private set; }

        public string SmtpFrom { get; private set; }

        public string SmtpFromDisplay { get; private set; }

        public bool SmtpAuthenticate { get; private set; }

        public string SmtpUsername { get; private set; }

        public SecureString SmtpPassword { get; private set; }

        public int? SmtpPasswordKeyHash { get; private set; }

        public int SmtpSsl { get; private set; }

        public bool? MailNow { get; private set; }

        public bool? SendAlertReports { get; private set; }

        public bool? SendEventAlerts { get; private set; }

        public DateTime? LastMailed { get; private set; }

        public int Error { get; private set; }

        public DateTime? LastTried { get; private set; }

        public AlertProtocol Protocol { get; private set; }
    }
}
