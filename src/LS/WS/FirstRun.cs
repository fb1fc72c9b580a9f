using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Collections.Specialized;
using LS.DAL;
using LS.Enums;
using LS.Models;
using PrineMex.Utilities.Encryption;

namespace LS.WS
{
    /// <summary>
    /// The first-run wizard: whether a licence key was entered, the network interfaces the scan
    /// server found at installation, and the credential pages.
    /// </summary>
    public static class FirstRun
    {
        public static void Load(object sender, EventArgs e, out bool is64bit, out bool isLicenseFilledIn)
        {
            if (HttpContext.Current.Request.HttpMethod == "POST")
            {
                Finish(HttpContext.Current.Request.Form);
            }
            is64bit = Environment.Is64BitOperatingSystem;
            object key = DB.ExecuteScalar("SELECT Tsysconfig.licensekey FROM Tsysconfig");
            isLicenseFilledIn = key != null && key != DBNull.Value && key.ToString().Trim() != "";
        }

        /// <summary>
        /// The interfaces the scan servers recorded at installation (SystemInitialNetworkInterface)
        /// with their IP range.
        /// </summary>
        public static List<InitialNetworkInterface> GetInterfaces()
        {
            DataTable interfaces = DB.ExecuteDataset(@"SELECT SystemInitialNetworkInterfaceId, Name, Description, IpFrom, IpTo, ScanServer, enabledForAssetRadar
                FROM SystemInitialNetworkInterface WHERE IpFrom IS NOT NULL AND IpTo IS NOT NULL ORDER BY Name");
            return interfaces.Rows.Cast<DataRow>().Select(row => new InitialNetworkInterface
            {
                InterfaceId = row.Value<int>("SystemInitialNetworkInterfaceId"),
                Name = row.Value<string>("Name"),
                Description = row.Value<string>("Description"),
                IpStart = row.Value<string>("IpFrom"),
                IpEnd = row.Value<string>("IpTo"),
                ScanServer = row.Value<string>("ScanServer"),
                EnabledForAssetRadar = row.Value<bool>("enabledForAssetRadar")
            }).ToList();
        }

        /// <summary>
        /// The credential pages of the wizard, the platform of the web server and the scan server
        /// that will scan with the credentials (the first one registered).
        /// </summary>
        public static void GetFirstRunCredentials(out List<FirstRunCredential> credentials, out bool is64Bit, out string serverName)
        {
            is64Bit = Environment.Is64BitOperatingSystem;
            object server = DB.ExecuteScalar("SELECT TOP 1 Servername FROM tsysASServers ORDER BY Servername");
            serverName = server == null || server == DBNull.Value ? Environment.MachineName : server.ToString();
            credentials = new List<FirstRunCredential>
            {
                Page(1, "Windows", CredentialType.Windows, new[] { "Windows (domain or local)" }, User("winUsername", "DOMAIN\\username"), Password("winPassword")),
                Page(2, "Linux, Unix and Mac", CredentialType.SSH, new[] { "Linux (SSH)", "Unix (SSH)", "Mac (SSH)" }, User("sshUsername", "username"), Password("sshPassword")),
                Page(3, "VMware", CredentialType.Vsphere, new[] { "VMware (vCenter or ESXi)" }, User("vmwareUsername", "username"), Password("vmwarePassword")),
                Page(4, "SNMP", CredentialType.Community, new[] { "SNMP (community string)" }, Password("snmpCommunity")),
                Page(5, "Amazon Web Services", CredentialType.Aws, new[] { "Amazon Web Services (AWS)" }, Field("awsAccessKeyId", "Access key ID:", "access key ID", false), Password("awsSecretAccessKey")),
                Page(6, "Microsoft Azure", CredentialType.Azure, new[] { "Microsoft Azure" }, Field("azureTenantId", "Tenant ID:", "tenant ID", false), Field("azureApplicationId", "Application ID:", "application ID", false), Password("azureKey")),
                Page(7, "Office 365", CredentialType.Office365, new[] { "Office 365" }, Field("office365TenantId", "Tenant ID:", "tenant ID", false), Field("office365ApplicationId", "Application ID:", "application ID", false), Password("office365Key")),
                Page(8, "Chrome OS", CredentialType.ChromeOS, new[] { "Chrome OS (Google Workspace)" }, Field("chromeOsAdminEmail", "Admin e-mail:", "admin@example.com", false)),
                Page(9, "AirWatch", CredentialType.AirWatch, new[] { "VMware AirWatch" }, Field("AirWatchServer", "Server:", "https://server", false), User("AirWatchUsername", "username"), Password("AirWatchPassword"))
            };
        }

        /// <summary>
        /// The finished wizard (its form posted): Asset Radar on or off for the scan servers of the interfaces, an IP
        /// range (scanned now) for each interface chosen while IP range scanning is on, a credential for each asset
        /// type chosen (those of IP scans mapped to the new ranges), the licence key if one was entered; then the
        /// first run is over. The scanning service picks it all up through tsysupdate.
        /// </summary>
        private static void Finish(NameValueCollection form)
        {
            List<InitialNetworkInterface> interfaces = GetInterfaces();
            foreach (string server in interfaces.Select(i => i.ScanServer).Distinct())
            {
                DB.ExecuteNonQuery("UPDATE tsysASServers SET IsAssetRadarEnabled = @enabled WHERE Servername = @server",
                    DB.NewDBParameter("@enabled", form["cbAssetRadarEnabled"] == "on" ? 2 : 0), DB.NewDBParameter("@server", server));
            }

            var ranges = new List<int>();
            if (form["cbScanIP"] == "on")
            {
                foreach (InitialNetworkInterface networkInterface in interfaces.Where(i => form["firstrunInterface" + i.InterfaceId] == "on"))
                {
                    ranges.Add(CF.ScanningServerActions.SaveIpRange(0, networkInterface.ScanServer,
                        (form["txtIPStart" + networkInterface.InterfaceId] ?? networkInterface.IpStart).Trim(),
                        (form["txtIPEnd" + networkInterface.InterfaceId] ?? networkInterface.IpEnd).Trim(), networkInterface.Name, true, true,
                        2, false, true, false, false, false, 22, 5060, new bool[7], new TimeSpan[7], false, false, 0));
                }
            }

            List<FirstRunCredential> credentials;
            bool is64Bit;
            string serverName;
            GetFirstRunCredentials(out credentials, out is64Bit, out serverName);
            foreach (FirstRunCredential credential in credentials.Where(c => form["selectedCredential" + c.Page] == "on"))
            {
                string[] values = credential.Fields.Select(f => form[f.Name] ?? "").ToArray();
                string secret = credential.Fields.Where(f => f.IsPassword).Select(f => form[f.Name]).FirstOrDefault();
                string user = credential.Fields.Where(f => !f.IsPassword).Select(f => form[f.Name]).LastOrDefault();
                int id = (int)DB.ExecuteScalar(@"INSERT INTO tsysCredentials (Credname, Credtype, Username, Password, ApiKey, JsonKey, ApiURL, Context)
VALUES (@name, @type, @user, @password, @apiKey, @jsonKey, @url, @context); SELECT CAST(SCOPE_IDENTITY() AS int)",
                    DB.NewDBParameter("@name", credential.Header + " (first run)"), DB.NewDBParameter("@type", (int)credential.Type),
                    DB.NewDBParameter("@user", user ?? ""), DB.NewDBParameter("@password", Encoded(secret)),
                    DB.NewDBParameter("@apiKey", Encoded(form["AirWatchApiKey"] == null || credential.Type != CredentialType.AirWatch ? null : form["AirWatchApiKey"])),
                    DB.NewDBParameter("@jsonKey", Encoded(form["jsonKey"] == null || credential.Type != CredentialType.ChromeOS ? null : form["jsonKey"])),
                    DB.NewDBParameter("@url", credential.Type == CredentialType.AirWatch ? (object)form["AirWatchServer"] : DBNull.Value),
                    DB.NewDBParameter("@context", values.Length > 2 ? (object)values[0] : DBNull.Value));
                if (credential.Type == CredentialType.Windows || credential.Type == CredentialType.SSH || credential.Type == CredentialType.Vsphere || credential.Type == CredentialType.Community)
                {
                    foreach (int range in ranges)
                    {
                        DB.ExecuteNonQuery("INSERT INTO IpRangeScanningTargetCredential (CredId, ScanningTargetId, Priority) VALUES (@credential, @range, 0)",
                            DB.NewDBParameter("@credential", id), DB.NewDBParameter("@range", range));
                    }
                }
            }

            string license = form["license"];
            if (!string.IsNullOrWhiteSpace(license))
            {
                DB.ExecuteNonQuery("UPDATE tsysconfig SET licensekey = @key", DB.NewDBParameter("@key", license.Trim()));
            }
            DB.ExecuteNonQuery("UPDATE tsysconfig SET firstrun = 0");
            DB.ExecuteNonQuery("UPDATE tsysupdate SET Config = GETDATE(), AsServers = GETDATE(), IpScanRanges = GETDATE(), Credentials = GETDATE(), License = GETDATE()");
        }

        private static object Encoded(string secret)
        {
            return secret == null ? (object)DBNull.Value : new XTeaEncryption(true).EncodePassword(secret);
        }

        private static FirstRunCredential Page(int page, string header, CredentialType type, string[] titles, params FirstRunCredentialField[] fields)
        {
            var credential = new FirstRunCredential { Page = page, Header = header, Type = type };
            credential.Titles.AddRange(titles.Select(t => new FirstRunCredentialTitle { Name = t, Icon = type.GetIcon() }));
            credential.Fields.AddRange(fields);
            return credential;
        }

        private static FirstRunCredentialField User(string name, string placeholder)
        {
            return Field(name, "Username:", placeholder, false);
        }

        private static FirstRunCredentialField Password(string name)
        {
            return Field(name, "Password:", "", true);
        }

        private static FirstRunCredentialField Field(string name, string label, string placeholder, bool isPassword)
        {
            return new FirstRunCredentialField { Name = name, Label = label, Placeholder = placeholder, IsPassword = isPassword, Classname = isPassword ? "" : " nospecialsigns", Value = "" };
        }
    }
}
