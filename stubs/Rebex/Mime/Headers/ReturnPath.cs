// Stands in for Rebex.Mime.Headers.ReturnPath (Rebex components, paid): the Return-Path header of a received mail.
namespace Rebex.Mime.Headers
{
    public class ReturnPath : IHeader
    {
        public ReturnPath(string value)
        {
            Address = (value ?? string.Empty).Trim().TrimStart('<').TrimEnd('>').Trim();
        }

        public string Address { get; }

        /// <summary>The local part of the address.</summary>
        public string User
        {
            get
            {
                var at = Address.LastIndexOf('@');
                return at < 0 ? Address : Address.Substring(0, at);
            }
        }

        public override string ToString()
        {
            return "<" + Address + ">";
        }
    }
}
