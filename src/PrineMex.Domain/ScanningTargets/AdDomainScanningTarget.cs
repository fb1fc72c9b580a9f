using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// Entity mapped by AdDomainScanningTargetMap.
    /// </summary>
    public class AdDomainScanningTarget : ScanningTarget<EmptyScanSchedule>
    {
        public string Domainname { get; set; }

        public string Netbiosname { get; set; }

        public string Ous { get; set; }

        public string Sites { get; set; }

        public virtual AsServer ScanningServer { get; set; }

        public virtual ICollection<AdDomainOu> OusAsObject { get; set; } = new List<AdDomainOu>();

        public virtual ICollection<AdDomainSite> SitesAsObject { get; set; } = new List<AdDomainSite>();
    }
}
