using System;
using System.Collections.Generic;

namespace PrineMex.Domain.Exchange
{
    /// <summary>
    /// Entity mapped by ExchangeGroupMap.
    /// </summary>
    public class ExchangeGroup
    {
        public int Id { get; set; }

        public int ServerId { get; set; }

        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string GroupType { get; set; }

        public string SamAccountName { get; set; }

        public string Sid { get; set; }

        public string SidHistory { get; set; }

        public string SimpleDisplayName { get; set; }

        public string RecipientType { get; set; }

        public string RecipientTypeDetails { get; set; }

        public string WindowsEmailAddress { get; set; }

        public string Notes { get; set; }

        public string PhoneticDisplayName { get; set; }

        public string OrganizationalUnit { get; set; }

        public string SeniorityIndex { get; set; }

        public bool? IsHierarchicalGroup { get; set; }

        public bool? IsDirSynced { get; set; }

        public string Identity { get; set; }

        public bool? IsValid { get; set; }

        public string ExchangeVersion { get; set; }

        public string DistinguishedName { get; set; }

        public Guid? Guid { get; set; }

        public DateTime? WhenChangedUTC { get; set; }

        public DateTime? WhenCreatedUTC { get; set; }

        public virtual ICollection<ExchangeGroupMember> GroupMembers { get; set; } = new List<ExchangeGroupMember>();

        public virtual ICollection<ExchangeGroupMember> ChildGroupMembers { get; set; } = new List<ExchangeGroupMember>();
    }
}
