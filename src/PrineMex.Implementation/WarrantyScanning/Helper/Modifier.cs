/*
 * Holds a modifier's name identifier, description and value code, all kept as strings.
 */
namespace PrineMex.WarrantyScanning.Helper
{
    public class Modifier

    {
        public string modifierNameIdentifier { get; set; }

        public string modifierDescription { get; set; }

        public string modifierValueCode { get; set; }
    }
}
