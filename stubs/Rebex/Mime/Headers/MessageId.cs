// Stands in for Rebex.Mime.Headers.MessageId (Rebex components, paid): a Message-ID or Content-ID value.
namespace Rebex.Mime.Headers
{
    public class MessageId : IHeader
    {
        /// <summary>Takes the id with or without its angle brackets.</summary>
        public MessageId(string id)
        {
            Id = (id ?? string.Empty).Trim().TrimStart('<').TrimEnd('>');
        }

        public string Id { get; }

        public override string ToString()
        {
            return "<" + Id + ">";
        }

        public override bool Equals(object obj)
        {
            return obj is MessageId other && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public static explicit operator MessageId(string id)
        {
            return new MessageId(id);
        }
    }
}
