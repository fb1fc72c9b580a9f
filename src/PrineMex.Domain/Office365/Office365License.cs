using System;
using System.Collections.Generic;

namespace PrineMex.Domain.Office365
{
    /// <summary>
    /// Entity mapped by Office365LicenseMap.
    /// </summary>
    public class Office365License
    {
        public int Id { get; set; }

        public int OrganizationId { get; set; }

        public Guid SkuId { get; set; }

        public int ConsumedUnits { get; set; }

        public int PrepaidUnitsEnabled { get; set; }

        public int PrepaidUnitsSuspended { get; set; }

        public int PrepaidUnitsWarning { get; set; }

        public string SkuPartNumber { get; set; }

        public string AppliesTo { get; set; }

        public string CapabilityStatus { get; set; }

        public virtual ICollection<Office365User> Users { get; set; } = new List<Office365User>();

        public virtual ICollection<Office365ServicePlan> ServicePlans { get; set; } = new List<Office365ServicePlan>();
    }
}
