using System.Collections.Generic;

namespace LS.Models.Oid
{
    /// <summary>
    /// An OID with the labels it was scanned under; as a MIB tree node Name is its label and
    /// the children are read below it. The OID information popup gets it as JSON with what the
    /// MIB tells of it (module, syntax, access, descriptions, the MIBs that define it).
    /// </summary>
    public class OidObject
    {
        public OidObject()
        {
            Names = new List<string>();
            Descriptions = new List<string>();
        }

        public string Oid { get; set; }
        public string Name { get; set; }
        public List<string> Names { get; set; }
        public string Module { get; set; }
        public string Usage { get; set; }
        public string Type { get; set; }
        public string Syntax { get; set; }
        public string DisplayHint { get; set; }
        public string Access { get; set; }
        public string Status { get; set; }
        public List<string> Descriptions { get; set; }
        public List<string> Asn1Oids { get; set; }
        public List<string> IriOids { get; set; }
        public string IriByOidInfo { get; set; }
        public List<string> Mibs { get; set; }
    }
}
