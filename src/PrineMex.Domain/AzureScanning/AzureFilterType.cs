namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// What an Azure scanning filter names (column AI_Type).
    /// </summary>
    public enum AzureFilterType
    {
        Subscription = 0,
        ResourceGroup = 1
    }
}
