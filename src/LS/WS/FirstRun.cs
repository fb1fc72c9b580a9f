using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.DAL;
using LS.Enums;
using LS.Models;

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
