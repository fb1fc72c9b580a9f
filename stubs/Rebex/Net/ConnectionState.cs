// Stands in for Rebex.Net.ConnectionState (Rebex components, paid): whether a client holds a connection.
namespace Rebex.Net
{
    public class ConnectionState
    {
        internal ConnectionState(bool connected)
        {
            Connected = connected;
        }

        public bool Connected { get; }
    }
}
