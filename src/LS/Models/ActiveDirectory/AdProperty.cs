namespace LS.Models.ActiveDirectory
{
    /// <summary>
    /// One extra directory value of a user (AD_PROPERTIES); TypeId is an AdPropertyType.
    /// </summary>
    public class AdProperty
    {
        public int Id { get; set; }
        public int TypeId { get; set; }
        public int AdObjectId { get; set; }
        public string Value { get; set; }
    }
}
