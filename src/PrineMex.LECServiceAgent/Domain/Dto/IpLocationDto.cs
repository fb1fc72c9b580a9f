/*
 * Carries one IP location record: nullable decimal range bounds, separate string RealStart and
 * RealEnd, a share path with user name, password and ShareKeyHash, and the ICloudDto identifiers.
 * Nothing here relates the decimal bounds to the string ones or checks that StartIp is below
 * EndIp.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class IpLocationDto : ICloudDto
    {
        private int locationId;
        /// <summary>
        /// Either bound may be null on its own, independent of the other.
        /// </summary>
        private decimal? startIp;
        private decimal? endIp;
        private string ipLocation;
        private string realStart;
        private string realEnd;
        private string packageShare;
        private string shareUsername;
        private string sharePassword;
        private int shareKeyHash;
        private string cloudId;

        public IpLocationDto() { }

        public int LocationId { get => locationId; set => locationId = value; }
        public decimal? StartIp { get => startIp; set => startIp = value; }
        public decimal? EndIp { get => endIp; set => endIp = value; }
        public string IpLocation { get => ipLocation; set => ipLocation = value; }
        public string RealStart { get => realStart; set => realStart = value; }
        public string RealEnd { get => realEnd; set => realEnd = value; }
        public string PackageShare { get => packageShare; set => packageShare = value; }
        public string ShareUsername { get => shareUsername; set => shareUsername = value; }
        public string SharePassword { get => sharePassword; set => sharePassword = value; }
        public int ShareKeyHash { get => shareKeyHash; set => shareKeyHash = value; }
        public string CloudId { get => cloudId; set => cloudId = value; }

        /// <summary>
        /// Widens the non-nullable LocationId, so OnPremId is never null and reads 0 until
        /// LocationId is set.
        /// </summary>
        public long? OnPremId => LocationId;
    }
}
