// Stands in for Microsoft.Graph.ConfigurationManagerClientEnabledFeatures of Microsoft.Graph 4.x (not usable here, see the project file):
// the workloads Configuration Manager manages on a device.
using System;
using System.Collections.Generic;

namespace Microsoft.Graph
{
    public class ConfigurationManagerClientEnabledFeatures
    {
        public bool? Inventory { get; set; }

        public bool? ModernApps { get; set; }

        public bool? ResourceAccess { get; set; }

        public bool? DeviceConfiguration { get; set; }

        public bool? CompliancePolicy { get; set; }

        public bool? WindowsUpdateForBusiness { get; set; }
    }
}
