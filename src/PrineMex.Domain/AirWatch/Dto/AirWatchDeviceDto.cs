using System.Collections.Generic;

namespace PrineMex.Domain.AirWatch.Dto
{
    /// <summary>
    /// One page of the AirWatch device search (mdm/devices/search), or the pages read so far.
    /// </summary>
    public class AirWatchDeviceDto
    {
        public List<Device> Devices { get; set; } = new List<Device>();

        public int Page { get; set; }

        public int PageSize { get; set; }

        public int Total { get; set; }
    }
}
