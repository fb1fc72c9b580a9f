// Stands in for Rebex.Mime.Headers.MailAddressCollection (Rebex components, paid): an address list header (From, To, Cc, ...).
using System.Collections.Generic;
using System.Linq;
using MimeKit;

namespace Rebex.Mime.Headers
{
    public class MailAddressCollection : HeaderValueCollection, IEnumerable<MailAddress>
    {
        public MailAddressCollection()
        {
        }

        /// <summary>Parses a comma separated address list.</summary>
        public MailAddressCollection(string addresses)
        {
            Add(addresses);
        }

        public MailAddress this[int index] => (MailAddress)Items[index];

        public void Add(MailAddress address)
        {
            Items.Add(address);
        }

        /// <summary>Adds every mailbox of a comma separated list; text that does not parse is added as it is.</summary>
        public void Add(string addresses)
        {
            if (string.IsNullOrWhiteSpace(addresses))
                return;
            if (InternetAddressList.TryParse(addresses, out var list))
            {
                foreach (var mailbox in list.Mailboxes)
                    Items.Add(new MailAddress(mailbox.Address, mailbox.Name));
            }
            else
            {
                Items.Add(new MailAddress(addresses));
            }
        }

        public bool Contains(MailAddress address)
        {
            return Items.Contains(address);
        }

        public void Clear()
        {
            Items.Clear();
        }

        public new IEnumerator<MailAddress> GetEnumerator()
        {
            return Items.Cast<MailAddress>().GetEnumerator();
        }

        IEnumerator<MailAddress> IEnumerable<MailAddress>.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal IEnumerable<InternetAddress> ToMimeKit()
        {
            return this.Select(a => (InternetAddress)a.ToMailbox());
        }

        internal static MailAddressCollection FromMimeKit(InternetAddressList list)
        {
            var result = new MailAddressCollection();
            foreach (var mailbox in list.Mailboxes)
                result.Add(new MailAddress(mailbox.Address, mailbox.Name));
            return result;
        }

        public override string ToString()
        {
            return string.Join(", ", this.Select(a => a.ToString()));
        }

        public static implicit operator MailAddressCollection(MailAddress address)
        {
            var result = new MailAddressCollection();
            result.Add(address);
            return result;
        }

        public static implicit operator MailAddressCollection(string addresses)
        {
            return new MailAddressCollection(addresses);
        }
    }
}
