using System;
using System.Collections.Generic;

namespace PrineMex.Domain.Office365
{
    /// <summary>
    /// Entity mapped by Office365GroupMap.
    /// </summary>
    public class Office365Group
    {
        public int Id { get; set; }

        public Guid ObjectId { get; set; }

        public int OrganizationId { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public bool MailEnabled { get; set; }

        public bool SecurityEnabled { get; set; }

        public string Mail { get; set; }

        public string MailNickname { get; set; }

        public string ProxyAddresses { get; set; }

        public virtual ICollection<Office365User> Users { get; set; } = new List<Office365User>();
    }
}
