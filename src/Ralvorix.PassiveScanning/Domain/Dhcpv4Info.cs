/*
 * Carries values taken from a DHCPv4 message: an integer message type plus the parameter list,
 * vendor and host name as text. There is no constructor and no validation, so the strings start
 * null and the type starts at 0.
 */
namespace Ralvorix.PassiveScanning.Domain
{
    /// <summary>
    /// Class containing DHCPv4 packet data
    /// </summary>
    public class Dhcpv4Info
    {
        private int _messageType;

        private string _dhcpParameters;

        private string _dhcpVendor;

        private string _dhcpHostName;

        public int MessageType
        {
            get { return _messageType; }
            set { _messageType = value; }
        }

        public string DhcpParameters
        {
            get { return _dhcpParameters; }
            set { _dhcpParameters = value; }
        }

        public string DhcpVendor
        {
            get { return _dhcpVendor; }
            set { _dhcpVendor = value; }
        }

        public string DhcpHostName
        {
            get { return _dhcpHostName; }
            set { _dhcpHostName = value; }
        }
    }
}
