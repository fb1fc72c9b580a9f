namespace PrineMex.Domain.vCenter
{
    /// <summary>
    /// Entity mapped by DatastoreClusterDrsPodConfigRuleMap.
    /// </summary>
    public class DatastoreClusterDrsPodConfigRule
    {
        public int Id { get; set; }

        public int DatastoreClusterId { get; set; }

        public string Name { get; set; }

        public int? Type { get; set; }

        public bool? Enabled { get; set; }
    }
}
