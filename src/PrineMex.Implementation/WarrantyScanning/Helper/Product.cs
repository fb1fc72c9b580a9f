/*
 * Holds descriptive fields for one product: serial number, service type code, description, product
 * number and product line code and description, all as strings.
 */
namespace PrineMex.WarrantyScanning.Helper
{
    public class Product
    {
        // ReSharper disable InconsistentNaming
        public string serialNumber { get; set; }

        public string objectOfServiceTypeCode { get; set; }

        public string productDescription { get; set; }

        public string productNumber { get; set; }

        public string productLineCode { get; set; }

        public string productLineDescription { get; set; }
    }
}
