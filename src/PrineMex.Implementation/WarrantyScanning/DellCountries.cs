using System;
using System.Collections.Generic;

namespace PrineMex.WarrantyScanning
{
    /// <summary>
    /// Turns the business unit id (BUID) of a Dell order into the name of the country it was
    /// bought in. The table of ids is not in the tree; an id it does not hold gives an empty
    /// string, which the scanner stores as no purchase country.
    /// </summary>
    public class DellCountries
    {
        private readonly Dictionary<string, string> _countries = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string LookupCountry(string buid)
        {
            if (buid != null && _countries.TryGetValue(buid.Trim(), out var country))
            {
                return country;
            }

            return string.Empty;
        }
    }
}
