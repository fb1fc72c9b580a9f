using System.Collections.Generic;
using LS.Enums;

namespace LS.Models
{
    /// <summary>
    /// The credentials mapped to one domain or cloud scanning target (Mapping names it, ItemID
    /// is its id), in the order the scanning service tries them (Credentials by priority).
    /// </summary>
    public class CredentialMapping
    {
        public CredentialMapping()
        {
            Credentials = new SortedDictionary<int, MappedCredential>();
        }

        public string ItemID { get; set; }
        public CredentialMappingType Type { get; set; }
        public string Mapping { get; set; }
        public SortedDictionary<int, MappedCredential> Credentials { get; set; }
    }
}
