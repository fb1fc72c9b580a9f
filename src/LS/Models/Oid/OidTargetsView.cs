using System.Collections.Generic;

namespace LS.Models.Oid
{
    /// <summary>
    /// One page of OID targets with the filter that chose them and the total count.
    /// </summary>
    public class OidTargetsView
    {
        public OidTargetsView(List<OIDTargetType> targetTypes, List<OIDTarget> targets, int targetsCount, OidTargetsViewFilter targetFilter)
        {
            TargetTypes = targetTypes;
            Targets = targets;
            TargetsCount = targetsCount;
            TargetFilter = targetFilter;
        }

        public List<OIDTargetType> TargetTypes { get; private set; }
        public List<OIDTarget> Targets { get; private set; }
        public int TargetsCount { get; private set; }
        public OidTargetsViewFilter TargetFilter { get; private set; }
    }
}
