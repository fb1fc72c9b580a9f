// Stands in for Microsoft.Graph.DeviceActionResult of Microsoft.Graph 4.x (not usable here, see the project file):
// the result of a remote action on a managed device.
using System;
using System.Collections.Generic;

namespace Microsoft.Graph
{
    public class DeviceActionResult
    {
        public string ActionName { get; set; }

        public ActionState? ActionState { get; set; }

        public DateTimeOffset? StartDateTime { get; set; }

        public DateTimeOffset? LastUpdatedDateTime { get; set; }
    }
}
