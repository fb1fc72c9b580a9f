namespace LS.Models.Citrix
{
    /// <summary>
    /// A kind of extra information scanned for XenServer guests (tsysCitrixGuestExtra.infoTypeId).
    /// </summary>
    public class CitrixGuestExtraInfoType
    {
        public int InfoTypeId { get; set; }
        public string Name { get; set; }
        public string ExtraInfoTypeIcon16 { get; set; }

        /// <summary>
        /// Whether the information is a list of named values (its rows have different keys);
        /// otherwise only the values are shown.
        /// </summary>
        public bool IsDictionary { get; set; }
    }
}
