using System;

namespace PrineMex.Domain.Configuration
{
    /// <summary>
    /// Entity mapped by RecognitionPrerequisitesMap.
    /// </summary>
    public class RecognitionPrerequisites
    {
        public int Id { get; set; }

        public string ServerName { get; set; }

        public int IsServiceUp { get; set; }

        public PrineMex.Domain.Enums.PrerequisiteResultStatus HasInternetAccess { get; set; }

        public int HasValidRalvorixLicense { get; set; }

        public DateTime CheckStarted { get; set; }
    }
}
