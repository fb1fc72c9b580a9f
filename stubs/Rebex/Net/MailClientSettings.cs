// Stands in for the Settings object of Rebex.Net.Imap and Rebex.Net.Pop3 (Rebex components, paid).
namespace Rebex.Net
{
    public class MailClientSettings
    {
        /// <summary>MimeKit reads such messages anyway; kept for the callers.</summary>
        public bool IgnoreUnparsableHeaders { get; set; }

        /// <summary>No signature is checked when a message is read; kept for the callers.</summary>
        public bool IgnoreUnparsableSignatures { get; set; }
    }
}
