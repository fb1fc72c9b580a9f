/*
 * Holds a device's UPnP description values as plain settable properties, including its list of
 * service types, for IUpnp.
 */
using System.Collections.Generic;

namespace PrineMex.BaseClasses
{
    public class Upnp : Ralvorix.Scanning.IUpnp
    {
       public string DeviceType { get; set; }
       public string ModelName { get; set; }
       public List<string> ServiceTypeList { get; set; }
       public string FriendlyName { get; set; }
       public string Manufacturer { get; set; }
    }
}
