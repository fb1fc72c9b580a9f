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
    }
}
