using System;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by SystemCredentialMap.
    /// </summary>
    public class SystemCredential
    {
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
    }
}
