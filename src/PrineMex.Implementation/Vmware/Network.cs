/*
 * Holds one network adapter's device name, MAC, IP address and subnet mask as plain string
 * properties, stored exactly as set, with no validation or format conversion.
 */
namespace PrineMex.Vmware {
    public class Network {
        private string _device;
        private string _mac;
        private string _ipAddress;
        private string _subnetMask;

        public string Device {
            get { return _device; }
            set { _device = value; }
        }

        public string Mac {
            get { return _mac; }
            set { _mac = value; }
        }

        public string IpAddress {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }

        public string SubnetMask {
            get { return _subnetMask; }
            set { _subnetMask = value; }
        }
    }
}
