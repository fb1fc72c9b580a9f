/*
 * Holds everything known about one observed network device: its addresses, names, vendor, ping
 * results, first and last sighting times, and a list of CaptureDetailsData entries for packets
 * tied to it. Every property is a plain get/set over its backing field with no checks, so the
 * class keeps no invariants of its own, and callers must set IsDirty themselves when they change
 * data. The constructor fills only the three timestamps, so strings start null, numbers start at
 * zero and the detail list starts empty.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.PassiveScanning.Domain
{
    /// <summary>
    /// Class that is used to get details of captured packets
    /// </summary>
    public class CaptureDetails
    {
        private int _deviceId;

        private string _manufacturer;

        private string _ipAddress;

        private string _ipV6;

        private string _info;

        /// <summary>
        /// Plain counter that nothing in this class increments, so any counting happens in the code
        /// that updates the record.
        /// </summary>
        private int _count;

        private DateTime _firstSeen;

        private DateTime _lastSeen;

        private DateTime _lastHostNameRetrieval;

        /// <summary>
        /// A public field, unlike the rest of the class, so it has no backing field or accessor.
        /// </summary>
        public int PingCount;

        /// <summary>
        /// TTL and round trip time are kept as text, so any numeric use needs parsing first.
        /// </summary>
        private string _pingTtl;

        private string _rtt;

        private CaptureProtocol _captureProtocol;

        private string _macAddress;

        private string _passiveScannerName;

        /// <summary>
        /// Never set by this class; it changes only when a caller assigns IsDirty.
        /// </summary>
        private bool _isDirty;

        private string _deviceName;

        private string _domainName;

        private string _ipSubNet;

        private string _defaultGateway;

        /// <summary>
        /// Starts as an empty list, so DetailsData is non-null after construction, though the
        /// setter can still replace it with null.
        /// </summary>
        private List<CaptureDetailsData> _detailsData = new List<CaptureDetailsData>();

        /// <summary>
        /// All three timestamps take the same supplied instant, so a new record has FirstSeen equal
        /// to LastSeen and to LastHostNameRetrieval.
        /// </summary>
        public CaptureDetails(DateTime dateTimeNowFromDb)
        {
            FirstSeen = dateTimeNowFromDb;
            LastSeen = dateTimeNowFromDb;
            LastHostNameRetrieval = dateTimeNowFromDb;
        }

        public int DeviceId
        {
            get { return _deviceId; }
            set { _deviceId = value; }
        }

        public string Manufacturer
        {
            get { return _manufacturer; }
            set { _manufacturer = value; }
        }

        public string IpAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }

        public string IpV6
        {
            get { return _ipV6; }
            set { _ipV6 = value; }
        }

        public string Info
        {
            get { return _info; }
            set { _info = value; }
        }

        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }

        public DateTime FirstSeen
        {
            get { return _firstSeen; }
            set { _firstSeen = value; }
        }

        public DateTime LastSeen
        {
            get { return _lastSeen; }
            set { _lastSeen = value; }
        }

        public DateTime LastHostNameRetrieval
        {
            get { return _lastHostNameRetrieval; }
            set { _lastHostNameRetrieval = value; }
        }

        public string PingTtl
        {
            get { return _pingTtl; }
            set { _pingTtl = value; }
        }

        public string Rtt
        {
            get { return _rtt; }
            set { _rtt = value; }
        }

        public CaptureProtocol CaptureProtocol
        {
            get { return _captureProtocol; }
            set { _captureProtocol = value; }
        }

        public string MacAddress
        {
            get { return _macAddress; }
            set { _macAddress = value; }
        }

        public string PassiveScannerName
        {
            get { return _passiveScannerName; }
            set { _passiveScannerName = value; }
        }

        public bool IsDirty
        {
            get { return _isDirty; }
            set { _isDirty = value; }
        }

        public string DeviceName
        {
            get { return _deviceName; }
            set { _deviceName = value; }
        }

        public string DomainName
        {
            get { return _domainName; }
            set { _domainName = value; }
        }

        public string IpSubNet
        {
            get { return _ipSubNet; }
            set { _ipSubNet = value; }
        }

        public string DefaultGateway
        {
            get { return _defaultGateway; }
            set { _defaultGateway = value; }
        }

        /// <summary>
        /// The setter swaps the list reference, so entries added through an old reference no longer
        /// show here.
        /// </summary>
        public List<CaptureDetailsData> DetailsData
        {
            get { return _detailsData; }
            set { _detailsData = value; }
        }
    }
}
