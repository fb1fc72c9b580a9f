namespace LS.Models.Citrix
{
    /// <summary>
    /// A kind of extra information scanned for XenServer hosts (Citrix_ExtraInfo.Info_type_id).
    /// </summary>
    public class CitrixHostExtraInfoType
    {
        public int InfoTypeId { get; set; }
        public string Name { get; set; }
        public string ExtraInfoTypeIcon16 { get; set; }
    }
}
