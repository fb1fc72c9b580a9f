namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// An Azure item that belongs to a resource group.
    /// </summary>
    public interface IHasResourceGroup
    {
        int ResourceGroupId { get; }
    }
}
