namespace PrineMex.Domain.Oid
{
    /// <summary>
    /// Entity mapped by OidKeyMap.
    /// </summary>
    public class OidKey
    {
        public int OidKeyId { get; set; }

        public int TargetId { get; set; }

        public string Label { get; set; }

        public string Key { get; set; }
    }
}
