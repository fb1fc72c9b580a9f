/*
 * Holds a guest's list of IP addresses and a single MAC address as plain properties, both null
 * until assigned.
 */
using System.Collections.Generic;

namespace PrineMex.Vmware {
    public class GuestData {
        private IEnumerable<string> _ipAddress;
        private string _macAddress;

        public IEnumerable<string> IPAddress {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }

        public string MACAddress {
            get { return _macAddress; }
            set { _macAddress = value; }
        }
    }
}
