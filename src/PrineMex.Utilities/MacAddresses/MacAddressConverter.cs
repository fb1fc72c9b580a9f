using System.Linq;
using PrineMex.Utilities.Collections.Chains;

namespace PrineMex.Utilities.MacAddresses
{
    /// <summary>
    /// Brings a MAC address to the form AA:BB:CC:DD:EE:FF whatever separators it came with ("aa-bb-cc-dd-ee-ff",
    /// "aabb.ccdd.eeff"); anything that is not 12 hex digits gives null.
    /// </summary>
    public class MacAddressConverter : IConverter<string>
    {
        public string Convert(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return null;
            var hex = new string(value.Where(c => c != ':' && c != '-' && c != '.' && !char.IsWhiteSpace(c)).ToArray()).ToUpperInvariant();
            if (hex.Length != 12 || !hex.All(c => (c >= '0' && c <= '9') || (c >= 'A' && c <= 'F')))
                return null;
            return string.Join(":", Enumerable.Range(0, 6).Select(i => hex.Substring(i * 2, 2)));
        }
    }
}
