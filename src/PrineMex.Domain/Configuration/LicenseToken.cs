using System;

namespace PrineMex.Domain.Configuration
{
    /// <summary>
    /// Entity mapped by LicenseTokenMap.
    /// </summary>
    public class LicenseToken
    {
        public int Id { get; set; }

        public int Environment { get; set; }

        public int TokenType { get; set; }

        public string Token { get; set; }

        public DateTime LastChanged { get; set; }

        public string ErrorMessage { get; set; }
    }
}
