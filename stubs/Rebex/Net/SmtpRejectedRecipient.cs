// Stands in for Rebex.Net.SmtpRejectedRecipient (Rebex components, paid): a recipient the server refused, and why.
namespace Rebex.Net
{
    public class SmtpRejectedRecipient
    {
        public SmtpRejectedRecipient(string address, string message)
        {
            Address = address;
            Message = message;
        }

        public string Address { get; }

        public string Message { get; }
    }
}
