using System;

namespace LS.Models.Office365
{
    /// <summary>
    /// A group of an Office 365 tenant (Office365Group). GroupType tells a security group from a
    /// distribution list.
    /// </summary>
    public class Office365Group
    {
        public Guid GroupId { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public bool MailEnabled { get; set; }
        public bool SecurityEnabled { get; set; }
        public string Mail { get; set; }
        public string MailNickname { get; set; }
        public string ProxyAddresses { get; set; }

        public string GroupType
        {
            get { return SecurityEnabled ? (MailEnabled ? "Mail-enabled security" : "Security") : (MailEnabled ? "Distribution" : "Other"); }
        }
    }
}
