using System.Collections.Generic;

namespace LS.Models.Oid
{
    /// <summary>
    /// An OID with the labels it was scanned under; as a MIB tree node Name is its label and
    /// the children are read below it.
    /// </summary>
    public class OidObject
    {
        public OidObject()
        {
            Names = new List<string>();
        }

        public string Oid { get; set; }
        public string Name { get; set; }
        public List<string> Names { get; set; }
    }
}
