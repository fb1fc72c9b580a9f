/*
 * Describes a domain target by its domain and NetBIOS names, with its sites and OUs. It uses the
 * empty schedule type, and both lists start out empty.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets
{
    public class AdDomainScanningTargetDto : ScanningTargetDto<EmptyScanSchedule>
    {

        public AdDomainScanningTargetDto()
        {
        }
        public override int ScanningTargetId { get; set; }
        /// <summary>
        /// Left out of the Entity Framework mapping, unlike the other members of this type.
        /// </summary>
        [NotMapped]
        public override EmptyScanSchedule ScanSchedule { get; set; }

        public string Domainname { get; set; }

        public string Netbiosname { get; set; }

        public virtual List<AdDomainSite> Sites { get; set; } = new List<AdDomainSite>();
        public virtual List<AdDomainOu> Ous { get; set; } = new List<AdDomainOu>();
    }
}
