// Stands in for Rebex.Mime.Headers.MimeHeader (Rebex components, paid): one header of a message.
namespace Rebex.Mime.Headers
{
    public class MimeHeader
    {
        public MimeHeader(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        /// <summary>A ReturnPath for Return-Path, the raw text for other headers.</summary>
        public object Value { get; }

        public override string ToString()
        {
            return Name + ": " + Value;
        }
    }
}
