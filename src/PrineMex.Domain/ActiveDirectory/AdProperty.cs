namespace PrineMex.Domain.ActiveDirectory
{
    /// <summary>
    /// Entity mapped by AdPropertyMapping.
    /// </summary>
    public class AdProperty
    {
        public int Id { get; set; }

        public int TypeId { get; set; }

        public int AdObjectId { get; set; }

        public string Value { get; set; }
    }
}
