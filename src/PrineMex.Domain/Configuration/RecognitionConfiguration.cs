using System;

namespace PrineMex.Domain.Configuration
{
    /// <summary>
    /// Entity mapped by RecognitionConfigurationMap.
    /// </summary>
    public class RecognitionConfiguration
    {
        public int Id { get; set; }

        public PrineMex.Domain.Enums.ConfigurationEnvironment Environment { get; set; }

        public string Token { get; set; }

        public DateTime LastChanged { get; set; }

        /// <summary>
        /// Whether the service reached the recognition service at the last check (the HasInternetAccess column).
        /// </summary>
        public bool HasInternetAccess { get; set; }

        public DateTime? LastInternetAccessCheck { get; set; }
    }
}
