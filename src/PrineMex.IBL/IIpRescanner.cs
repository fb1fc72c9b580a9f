namespace PrineMex.IBL
{
    /// <summary>
    /// Interface for an IP rescanner.
    /// </summary>
    public interface IIpRescanner
    {
        /// <summary>
        /// Rescans a given IP address.
        /// </summary>
        void RescanIP(string ipAddress);
    }
}
