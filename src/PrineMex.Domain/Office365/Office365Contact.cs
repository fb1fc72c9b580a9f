namespace PrineMex.Domain.Office365
{
    /// <summary>
    /// Entity mapped by Office365ContactMap.
    /// </summary>
    public class Office365Contact
    {
        public int Id { get; set; }

        public int OrganizationId { get; set; }

        public string DisplayName { get; set; }

        public string Mail { get; set; }
    }
}
