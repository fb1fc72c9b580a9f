using System;

namespace PrineMex.Domain.Office365
{
    /// <summary>
    /// Entity mapped by Office365ServicePlanMap.
    /// </summary>
    public class Office365ServicePlan
    {
        public int Id { get; set; }

        public int LicenseId { get; set; }

        public Guid ServicePlanId { get; set; }

        public string ServicePlanName { get; set; }

        public string ProvisioningStatus { get; set; }

        public string AppliesTo { get; set; }
    }
}
