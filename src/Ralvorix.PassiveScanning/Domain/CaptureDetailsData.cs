/*
 * Stores one piece of captured packet data for a device: the protocol it came from, an integer
 * message type, the data as text and a dirty flag, all four set through the constructor.
 */
namespace Ralvorix.PassiveScanning.Domain
{
    /// <summary>
    /// Class containing captured packet data
    /// </summary>
    public class CaptureDetailsData
    {
        /// <summary>
        /// The constructor does not set it, so it stays 0 until a caller assigns it.
        /// </summary>
        private int _id;

        private CaptureProtocol _protocol;

        private int _messageType;

        private string _data;

        private bool _isDirty;

        public CaptureDetailsData(CaptureProtocol protocol, int messageType, string data, bool isDirty)
        {
            Protocol = protocol;
            MessageType = messageType;
            Data = data;
            IsDirty = isDirty;
        }

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public CaptureProtocol Protocol
        {
            get { return _protocol; }
            set { _protocol = value; }
        }

        public int MessageType
        {
            get { return _messageType; }
            set { _messageType = value; }
        }

        public string Data
        {
            get { return _data; }
            set { _data = value; }
        }

        public bool IsDirty
        {
            get { return _isDirty; }
            set { _isDirty = value; }
        }
    }
}
