// Stands in for Rebex.Mime.Headers.MailAddress (Rebex components, paid): one mailbox address, parsed by MimeKit.
using System;
using MimeKit;

namespace Rebex.Mime.Headers
{
    public class MailAddress : IHeader
    {
        /// <summary>Parses "Name &lt;user@host&gt;" or a bare address.</summary>
        public MailAddress(string address)
        {
            if (address != null && MailboxAddress.TryParse(address, out var mailbox))
            {
                Address = mailbox.Address;
                DisplayName = mailbox.Name ?? string.Empty;
            }
            else
            {
                Address = (address ?? string.Empty).Trim();
                DisplayName = string.Empty;
            }
        }

        public MailAddress(string address, string displayName)
        {
            Address = (address ?? string.Empty).Trim();
            DisplayName = displayName ?? string.Empty;
        }

        public string Address { get; }

        public string DisplayName { get; }

        /// <summary>The part before the last '@'.</summary>
        public string User
        {
            get
            {
                var at = Address.LastIndexOf('@');
                return at < 0 ? Address : Address.Substring(0, at);
            }
        }

        /// <summary>The part after the last '@', empty when there is none.</summary>
        public string Host
        {
            get
            {
                var at = Address.LastIndexOf('@');
                return at < 0 ? string.Empty : Address.Substring(at + 1);
            }
        }

        internal MailboxAddress ToMailbox()
        {
            return new MailboxAddress(DisplayName, Address);
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(DisplayName) ? Address : new MailboxAddress(DisplayName, Address).ToString();
        }

        public override bool Equals(object obj)
        {
            return obj is MailAddress other
                && string.Equals(Address, other.Address, StringComparison.OrdinalIgnoreCase)
                && string.Equals(DisplayName, other.DisplayName, StringComparison.Ordinal);
        }

        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Address) ^ DisplayName.GetHashCode();
        }
    }
}
