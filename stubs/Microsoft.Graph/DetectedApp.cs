// Stands in for Microsoft.Graph.DetectedApp of Microsoft.Graph 4.x (not usable here, see the project file):
// an application Intune found on managed devices.
using System;
using System.Collections.Generic;

namespace Microsoft.Graph
{
    public class DetectedApp
    {
        public string Id { get; set; }

        public string DisplayName { get; set; }

        public string Version { get; set; }

        public long? SizeInByte { get; set; }

        public int? DeviceCount { get; set; }
    }
}
