namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// Entity mapped by AzureSubscriptionMap.
    /// </summary>
    public class AzureSubscription
    {
        public int Id { get; set; }

        public string AzureId { get; set; }

        public string Name { get; set; }

        public string Region { get; set; }

        public string TagsInternal { get; set; }

        public string State { get; set; }

        public bool? Deleted { get; set; }

        public string Zones { get; set; }

        public string Tags { get; set; }
    }
}
