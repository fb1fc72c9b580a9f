using System;

namespace PrineMex.Domain.Configuration
{
    /// <summary>
    /// Entity mapped by RecognitionConfigurationMap.
    /// </summary>
    public class RecognitionConfiguration
    {
        public int Id { get; set; }

        public int Environment { get; set; }

        public string Token { get; set; }

        public DateTime LastChanged { get; set; }
    }
}
