using System.Resources;

/// <summary>
/// Gives the service's embedded resources (OrderKeys.resx): the schema scripts read by
/// SchemaUpgrader ("tables", "views", "procedures", "populatedata", "upgradescriptNNN") and the
/// vendor lists read by MacVendors and VenderOids; and the keys that NegotiatedTermsManager
/// compares with the licence's order data.
/// </summary>
internal static class OrderKeys
{
    private static readonly ResourceManager ResourceManager = new ResourceManager("PrineMex.Implementation.OrderKeys", typeof(OrderKeys).Assembly);

    public static ResourceManager GetResourceManager()
    {
        return ResourceManager;
    }

    /// <summary>
    /// No key is known, so no e-mail domain matches.
    /// </summary>
    public static string EmailDomainKey()
    {
        return string.Empty;
    }

    /// <summary>
    /// No key is known, so no order reference matches.
    /// </summary>
    public static string OrderReferenceKey()
    {
        return string.Empty;
    }
}
