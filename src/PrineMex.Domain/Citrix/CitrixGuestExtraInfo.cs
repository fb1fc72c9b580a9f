using System.ComponentModel.DataAnnotations.Schema;
namespace PrineMex.Domain.Citrix
{
    /// <summary>
    /// Entity mapped by CitrixGuestExtraInfoMap.
    /// </summary>
    public class CitrixGuestExtraInfo
    {
        public int InfoId { get; set; }

        public int GuestId { get; set; }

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
