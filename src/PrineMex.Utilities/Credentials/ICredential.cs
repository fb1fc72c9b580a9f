using System;
using System.Security;

namespace PrineMex.Utilities.Credentials
{
    /// <summary>
    /// One stored credential as the credential manager hands it out.
    /// </summary>
    public interface ICredential : PrineMex.Utilities.Caching.ICachedData<int>
    {
        CredentialType Type { get; }

        string Username { get; }

        SecureString Password { get; }

        SecureString Password2 { get; }

        string DisplayName { get; }

        bool IsGlobal { get; }

        /// <summary>SNMP: the low two bits choose the version; SNMPv3: the auth and privacy protocols.</summary>
        byte Flags { get; }

        SecureString SSHKey { get; }

        SecureString JsonKey { get; }

        Guid? AzureApplicationId { get; }

        Guid? IntuneApplicationId { get; }

        string ApiURL { get; }

        SecureString ApiKey { get; }

        string Context { get; }

        string CloudId { get; }

        /// <summary>Whether the credential is in use; scans skip inactive ones.</summary>
        bool Active { get; }

        /// <summary>The scanning server the credential is bound to; empty for every server.</summary>
        string ServerName { get; }

        /// <summary>The order in which credentials of one kind are tried (lowest first).</summary>
        int Priority { get; }

        DateTime? LastChanged { get; }

        /// <summary>Whether the credential is a service account that the key ring hands to every scan.</summary>
        bool ServiceAccount { get; }

        /// <summary>The cloud network a cloud credential is limited to (an AWS VPC, an Azure subscription); empty for none.</summary>
        string NetAddress { get; }
    }
}
