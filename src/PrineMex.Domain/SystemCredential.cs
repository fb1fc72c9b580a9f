using System;
using PrineMex.Utilities.Strings;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by SystemCredentialMap.
    /// </summary>
    public class SystemCredential
    {
        /// <summary>
        /// The entity form of a credential the credential manager hands out: its secrets in plain text and its
        /// kind as the credtype number.
        /// </summary>
        public SystemCredential(PrineMex.Utilities.Credentials.ICredential credential)
            : this(credential.DisplayName, credential.Username, credential.Password)
        {
            Id = credential.ID;
            Credtype = (int)credential.Type;
            Password2 = credential.Password2.SecureStringToString();
            SshKey = credential.SSHKey.SecureStringToString();
            JsonKey = credential.JsonKey.SecureStringToString();
            ApiKey = credential.ApiKey.SecureStringToString();
            ApiURL = credential.ApiURL;
            Flags = credential.Flags;
            IsGlobalKey = credential.IsGlobal;
            AzureApplicationId = credential.AzureApplicationId;
            IntuneApplicationId = credential.IntuneApplicationId;
            Context = credential.Context;
            CloudId = credential.CloudId;
            Priority = credential.Priority;
            NetAddress = credential.NetAddress;
        }

        public SystemCredential(string name, string username, System.Security.SecureString password)
        {
            Name = name;
            Username = username;
            Password = password.SecureStringToString();
            Blank = string.IsNullOrEmpty(Password);
        }

        public SystemCredential()
        {
        }

        /// <summary>
        /// A credential as handed to a scanning service agent: its name and account.
        /// </summary>
        public SystemCredential(string name, string username, string password)
        {
            Name = name;
            Username = username;
            Password = password;
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public Guid? AzureApplicationId { get; set; }

        public Guid? IntuneApplicationId { get; set; }

        public int Credtype { get; set; }

        public bool Blank { get; set; }

        public byte Flags { get; set; }

        public string Password2 { get; set; }

        public bool IsGlobalKey { get; set; }

        public string SshKey { get; set; }

        public int? KeyHash { get; set; }

        public string ApiURL { get; set; }

        public string ApiKey { get; set; }

        public string JsonKey { get; set; }

        public string SccmServer { get; set; }

        public string Context { get; set; }

        public string CloudId { get; set; }

        public bool KeyHashValid { get; set; }

        public int Credid => Id;

        /// <summary>The order in which credentials of one kind are tried (lowest first); not stored here.</summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int Priority { get; set; }

        /// <summary>The cloud network the credential is limited to (an AWS VPC, an Azure subscription); not stored here.</summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string NetAddress { get; set; }

        /// <summary>
        /// Whether the credential can scan the Azure subscription: an Azure application credential that is
        /// limited to no subscription or to this one.
        /// </summary>
        public bool CredentialAzureFilter(string subscriptionId)
        {
            return AzureApplicationId != null
                && (string.IsNullOrWhiteSpace(NetAddress) || string.Equals(NetAddress, subscriptionId, StringComparison.OrdinalIgnoreCase));
        }
    }
}
