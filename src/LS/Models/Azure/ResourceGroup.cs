namespace LS.Models.Azure
{
    /// <summary>
    /// An Azure resource group, scanned as an asset (table tblAzureResourceGroup).
    /// </summary>
    public class ResourceGroup : AzureResource
    {
        public int AssetId { get; set; }
        public string SubscriptionId { get; set; }
    }
}
