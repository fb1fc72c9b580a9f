using System.Collections.Generic;

namespace PrineMex.Domain.AirWatch.Dto
{
    /// <summary>
    /// One page of a device's applications (mdm/devices/{id}/apps/search), or the pages read so far.
    /// </summary>
    public class AirWatchApplicationDto
    {
        public List<DeviceApp> DeviceApps { get; set; } = new List<DeviceApp>();

        public int Page { get; set; }

        public int PageSize { get; set; }

        public int Total { get; set; }
    }
}
