namespace PrineMex.WarrantyScanning
{
  public partial class WarrantyScraper
  {
    /// <summary>
    /// The warranty sources the scraper knows, chosen from an asset's manufacturer; each has its
    /// own request and date format.
    /// </summary>
    private enum Manufacturer
    {
      Unknown,
      Dell,
      Hp,
      HpMonitor,
      Hpe,
      Lenovo,
      Ibm,
      Fujitsu,
      Toshiba
    }
  }
}
