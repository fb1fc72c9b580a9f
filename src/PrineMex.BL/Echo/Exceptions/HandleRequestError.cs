/*
 * Exception type with the usual four constructors: none, a message, a message with an inner
 * exception, and the protected one used when deserializing.
 */
using System;
using System.Runtime.Serialization;

namespace PrineMex.BL.Echo.Exceptions
{
    [Serializable]
    public class HandleRequestError : Exception
    {
        public HandleRequestError()
        {
        }

        public HandleRequestError(string message) : base(message)
        {
        }

        public HandleRequestError(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected HandleRequestError(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
