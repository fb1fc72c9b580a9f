using System;

namespace PrineMex.Domain.Office365
{
    /// <summary>
    /// Entity mapped by Office365AssignedPlanMap.
    /// </summary>
    public class Office365AssignedPlan
    {
        public int Id { get; set; }

        public int OrganizationId { get; set; }

        public int? UserId { get; set; }

        public Guid ServicePlanId { get; set; }

        public string Service { get; set; }

        public string CapabilityStatus { get; set; }

        public DateTime AssignedTimeStamp { get; set; }
    }
}
