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
    }
}
