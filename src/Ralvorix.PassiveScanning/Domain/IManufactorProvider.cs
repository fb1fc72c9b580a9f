namespace Ralvorix.PassiveScanning.Domain
{
    /// <summary>
    /// Looks up manufacturers by hardware address and vendors by enterprise number.
    /// </summary>
    public interface IManufactorProvider
    {
        string GetManufacturerFromMacAddress(string mac);

        bool TryGetEnterpriseNumberVendor(int vendorCode, out string vendor);
    }
}
