namespace LS.Enums
{
    /// <summary>
    /// What an Azure scanning filter limits the scan to (its FilterType): the whole subscription
    /// (the scanning service's subscription filter) or one resource group.
    /// </summary>
    public enum AzureFilterType
    {
        All = 0,
        ResourceGroup = 1
    }
}
