/*
 * Carries values taken from a DHCPv6 message: an integer message type plus the DUID, enterprise
 * number, option request list and three vendor fields. All of these are text with no validation,
 * and the strings start null.
 */
namespace Ralvorix.PassiveScanning.Domain
{
    /// <summary>
    /// Class containing DHCPv6 packet data
    /// </summary>
    public class Dhcpv6Info
    {
        private int _messageType;

        private string _duid;

        /// <summary>
        /// Held as a string, while ManufactorProvider.TryGetEnterpriseNumberVendor takes an int, so
        /// it must be parsed before a vendor lookup.
        /// </summary>
        private string _enterpriseNumber;

        private string _optionRequestList;

        private string _vendor;

        private string _vendorData;

        private string _vendorOptionData;

        public int MessageType
        {
            get { return _messageType; }
            set { _messageType = value; }
        }

        public string DUID
        {
            get { return _duid; }
            set { _duid = value; }
        }

        public string EnterpriseNumber
        {
            get { return _enterpriseNumber; }
            set { _enterpriseNumber = value; }
        }

        public string OptionRequestList
        {
            get { return _optionRequestList; }
            set { _optionRequestList = value; }
        }

        public string Vendor
        {
            get { return _vendor; }
            set { _vendor = value; }
        }

        public string VendorData
        {
            get { return _vendorData; }
            set { _vendorData = value; }
        }

        public string VendorOptionData
        {
            get { return _vendorOptionData; }
            set { _vendorOptionData = value; }
        }
    }
}
