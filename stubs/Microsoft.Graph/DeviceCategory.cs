// Stands in for Microsoft.Graph.DeviceCategory of Microsoft.Graph 4.x (not usable here, see the project file):
// the category a managed device is in.
using System;
using System.Collections.Generic;

namespace Microsoft.Graph
{
    public class DeviceCategory
    {
        public string Id { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }
    }
}
