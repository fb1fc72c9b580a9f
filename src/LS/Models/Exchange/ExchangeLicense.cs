namespace LS.Models.Exchange
{
    /// <summary>
    /// A client access licence of an Exchange server (exchangelicense).
    /// </summary>
    public class ExchangeLicense
    {
        public int LicenseId { get; set; }
        public string LicenseName { get; set; }
    }
}
