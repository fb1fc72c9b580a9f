using System;

namespace PrineMex.Utilities.Validation
{
    /// <summary>
    /// An object of the type that had to be there was not found.
    /// </summary>
    public class ObjectNullException : Exception
    {
        public ObjectNullException(Type objectType, string message)
            : base(message)
        {
            ObjectType = objectType;
        }

        public Type ObjectType { get; }
    }
}
