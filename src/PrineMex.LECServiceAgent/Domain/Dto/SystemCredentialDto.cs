/*
 * Credential record whose fields cover several kinds of credentials: username and password, SSH
 * key, application ids, JSON key, API url and key, SCCM server, and context. Every member is a
 * plain get/set over its own field, with no validation or cross-field rules, so unused fields
 * simply stay at their defaults. `OnPremId` is `CredId` widened to `long?`, so it is never null
 * and reads 0 until an id is assigned. `CloudId` is a separate string that is not derived from the
 * on-prem id.
 */
using System;
using PrineMex.LECServiceAgent.Domain.Enums;

namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class SystemCredentialDto : ICloudDto
    {
        /// <summary>
        /// Source of `OnPremId`. Changing it changes the id reported through that property.
        /// </summary>
        private int credid;
        private string credname;
        private string username;
        private string password;
        /// <summary>
        /// Int read and written by `Credtype` with no mapping to named values here.
        /// </summary>
        private int credtype;
        private bool blank;
        /// <summary>
        /// A single byte, so it holds 0 to 255. No bit meanings are defined in this class.
        /// </summary>
        private byte flags;
        private string password2;
        private bool globalkey;
        private string sshkey;
        /// <summary>
        /// Nullable int, so an unset hash reads as null rather than 0.
        /// </summary>
        private int? keyhash;
        /// <summary>
        /// Nullable `Guid`, null until assigned. The same holds for `intuneApplicationId` below.
        /// </summary>
        private Guid? azureApplicationId;
        private Guid? intuneApplicationId;
        private string jsonKey;
        private string apiUrl;
        private string apiKey;
        private string sccmServer;
        private string context;
        private string cloudId;

        /// <summary>
        ///     Id
        /// </summary>
        public int CredId
        {
            get { return credid; }
            set { credid = value; }
        }

        /// <summary>
        ///     Name for display in UI
        /// </summary>
        public string CredName
        {
            get { return credname; }
            set { credname = value; }
        }


        /// <summary>
        ///     Username
        /// </summary>
        public string Username
        {
            get { return username; }
            set { username = value; }
        }

        /// <summary>
        ///     Password
        /// </summary>
        public string Password
        {
            get { return password; }
            set { password = value; }
        }


        public int Credtype
        {
            get { return credtype; }
            set { credtype = value; }
        }

        public bool Blank
        {
            get { return blank; }
            set { blank = value; }
        }

        public byte Flags
        {
            get { return flags; }
            set { flags = value; }
        }

        public string Password2
        {
            get { return password2; }
            set { password2 = value; }
        }

        public bool GlobalKey
        {
            get { return globalkey; }
            set { globalkey = value; }
        }

        public string SshKey
        {
            get { return sshkey; }
            set { sshkey = value; }
        }

        public int? KeyHash
        {
            get { return keyhash; }
            set { keyhash = value; }
        }

        public Guid? AzureApplicationId
        {
            get { return azureApplicationId; }
            set { azureApplicationId = value; }
        }

        public Guid? IntuneApplicationId
        {
            get { return intuneApplicationId; }
            set { intuneApplicationId = value; }
        }

        public string JsonKey
        {
            get { return jsonKey; }
            set { jsonKey = value; }
        }

        public string ApiUrl
        {
            get { return apiUrl; }
            set { apiUrl = value; }
        }

        public string ApiKey
        {
            get { return apiKey; }
            set { apiKey = value; }
        }

        public string SccmServer
        {
            get { return sccmServer; }
            set { sccmServer = value; }
        }

        public string Context
        {
            get { return context; }
            set { context = value; }
        }

        /// <summary>
        ///     A unique identifier for cloud
        /// </summary>
        public string CloudId
        {
            // Independent of `CredId`. Setting one does not update the other.
            get => cloudId;
            set => cloudId = value;
        }

        /// <summary>
        ///     A unique identifier on the on prem side
        /// </summary>
        public long? OnPremId => CredId;
    }
}
