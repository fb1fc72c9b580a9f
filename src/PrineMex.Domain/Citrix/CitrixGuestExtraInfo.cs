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
    }
}
