/*
 * Carries an event exclusion named by EventName with an optional EventCode, plus a comment and the
 * ICloudDto identifiers.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto.AssetExclusions
{
    public class WindowsEventExclusionDto : ICloudDto
    {
        private int id;
        private string eventName;
        /// <summary>
        /// Nullable, so an entry may name an event without giving a code.
        /// </summary>
        private int? eventCode;
        private string comment;
        private string cloudId;

        public WindowsEventExclusionDto() { }

        public int Id { get => id; set => id = value; }
        public string EventName { get => eventName; set => eventName = value; }
        public int? EventCode { get => eventCode; set => eventCode = value; }
        public string Comment { get => comment; set => comment = value; }

        /// <summary>
        /// Never null, because Id is a plain int.
        /// </summary>
        public long? OnPremId => Id;
        public string CloudId { get => cloudId; set => cloudId = value; }
    }
}
