using System.ComponentModel.DataAnnotations.Schema;
namespace PrineMex.Domain.Citrix
{
    /// <summary>
    /// Entity mapped by CitrixHostExtraInfoMap.
    /// </summary>
    public class CitrixHostExtraInfo
    {
        public int InfoId { get; set; }

        public int HostId { get; set; }

        public int InfoTypeId { get; set; }

        public string Key { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// True for a custom field (an "xscontainer-" entry) rather than a value the host reports
        /// (not stored).
        /// </summary>
        [NotMapped]
        public bool IsCustomField { get; set; }
    }
}
