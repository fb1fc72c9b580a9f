namespace PrineMex.Domain.AirWatch.Dto
{
    /// <summary>
    /// One organization group of the AirWatch system REST API (system/groups/{id}). The counts come
    /// as text.
    /// </summary>
    public class AirWatchOrganizationGroupDto
    {
        public AirWatchId Id { get; set; }

        public string Name { get; set; }

        public string LocationGroupType { get; set; }

        public string Country { get; set; }

        public string Locale { get; set; }

        public string CreatedOn { get; set; }

        public int LgLevel { get; set; }

        public string Users { get; set; }

        public string Admins { get; set; }

        public string Devices { get; set; }

        public string Uuid { get; set; }
    }
}
