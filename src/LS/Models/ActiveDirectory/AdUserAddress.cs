using System.Collections.Generic;

namespace LS.Models.ActiveDirectory
{
    /// <summary>
    /// The address data of a directory user.
    /// </summary>
    public class AdUserAddress
    {
        public AdUserAddress()
        {
            PostalAddress = new List<string>();
        }

        public string Street { get; set; }
        public string PostOfficeBox { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }

        /// <summary>
        /// The two-letter country (directory attribute "c").
        /// </summary>
        public string C { get; set; }

        public List<string> PostalAddress { get; set; }
    }
}
