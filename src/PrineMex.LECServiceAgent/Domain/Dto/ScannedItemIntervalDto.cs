/*
 * Holds one interval setting (type, wait days, flags), keyed by CloudId and a nullable OnPremId.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class ScannedItemIntervalDto : ICloudDto
    {
        public ScannedItemIntervalDto()
        {
        }

        public int CfgCode
        {
            // A null OnPremId gives 0, and so does one beyond int range, such as 3000000000.
            get => OnPremId.HasValue && int.TryParse(OnPremId.ToString(), out int cfg) ? cfg : 0;
        }

        public string ScannedItemIntervalType { get; set; }
        public decimal WaitDays { get; set; }
        public bool? Trackchanges { get; set; }
        public bool Enabled { get; set; }
        public string CloudId { get; set; }
        public long? OnPremId { get; set; }
    }
}
