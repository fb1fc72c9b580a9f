// Stands in for Rebex.Net.SslMode (Rebex components, paid): how a mail client secures its connection.
namespace Rebex.Net
{
    public enum SslMode
    {
        /// <summary>Plain connection (STARTTLS only where the client's extensions allow it and the server offers it).</summary>
        None = 0,
        /// <summary>TLS from the first byte.</summary>
        Implicit = 1,
        /// <summary>STARTTLS, required.</summary>
        Explicit = 2,
    }
}
