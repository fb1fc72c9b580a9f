namespace PrineMex.Domain.AirWatch.Dto
{
    /// <summary>
    /// One enrollment user of the AirWatch system REST API (system/users/{id}).
    /// </summary>
    public class AirWatchUserDto
    {
        public AirWatchId Id { get; set; }

        public string UserName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public bool? Status { get; set; }

        public string Email { get; set; }

        public string SecurityType { get; set; }

        public string ContactNumber { get; set; }

        public string MobileNumber { get; set; }

        public string EmailUserName { get; set; }

        public string Group { get; set; }

        /// <summary>
        /// The organization group id, which the API writes as text.
        /// </summary>
        public string LocationGroupId { get; set; }

        public string CustomAttribute1 { get; set; }

        public string CustomAttribute2 { get; set; }

        public string CustomAttribute3 { get; set; }

        public string CustomAttribute4 { get; set; }

        public string CustomAttribute5 { get; set; }

        public string ExternalId { get; set; }

        public int? StagingMode { get; set; }

        public bool? DeviceStagingEnabled { get; set; }

        public string Uuid { get; set; }

        public int? MessageType { get; set; }

        public int? EnrolledDevicesCount { get; set; }
    }
}
