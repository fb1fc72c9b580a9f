/*
 * Exception type with the usual four constructors: none, a message, a message with an inner
 * exception, and the protected one used when deserializing.
 */
using System;
using System.Runtime.Serialization;

namespace PrineMex.BL.Echo.Exceptions
{
    [Serializable]
    public class AssetKeyCreationException : Exception
    {
        public AssetKeyCreationException()
        {
        }

        public AssetKeyCreationException(string message) : base(message)
        {
        }

        public AssetKeyCreationException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected AssetKeyCreationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
