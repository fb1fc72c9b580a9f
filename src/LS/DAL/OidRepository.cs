namespace LS.DAL
{
    /// <summary>
    /// The custom OID scanning data of assets.
    /// </summary>
    public class OidRepository
    {
    }
}
