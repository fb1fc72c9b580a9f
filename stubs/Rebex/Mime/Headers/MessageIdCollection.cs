// Stands in for Rebex.Mime.Headers.MessageIdCollection (Rebex components, paid): the In-Reply-To and References list.
using System.Collections.Generic;
using System.Linq;

namespace Rebex.Mime.Headers
{
    public class MessageIdCollection : HeaderValueCollection, IEnumerable<MessageId>
    {
        public void Add(MessageId id)
        {
            Items.Add(id);
        }

        public new IEnumerator<MessageId> GetEnumerator()
        {
            return Items.Cast<MessageId>().GetEnumerator();
        }

        IEnumerator<MessageId> IEnumerable<MessageId>.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            return string.Join(" ", this.Select(i => i.ToString()));
        }

        /// <summary>Parses ids separated by white space, with or without angle brackets.</summary>
        public static explicit operator MessageIdCollection(string ids)
        {
            var result = new MessageIdCollection();
            foreach (var id in (ids ?? string.Empty).Split(new[] { ' ', '\t', '\r', '\n', ',' }, System.StringSplitOptions.RemoveEmptyEntries))
                result.Add(new MessageId(id));
            return result;
        }
    }
}
