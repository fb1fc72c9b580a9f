// Stands in for Rebex.Net.SmtpResponse (Rebex components, paid): the server's reply code and text.
namespace Rebex.Net
{
    public class SmtpResponse
    {
        public SmtpResponse(int code, string description)
        {
            Code = code;
            Description = description;
        }

        public int Code { get; }

        public string Description { get; }

        public override string ToString()
        {
            return Code + " " + Description;
        }
    }
}
