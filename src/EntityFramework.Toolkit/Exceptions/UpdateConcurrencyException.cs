using System;

namespace EntityFramework.Toolkit.Exceptions
{
    /// <summary>
    /// A save hit a row that another writer changed or removed in the meantime.
    /// </summary>
    [Serializable]
    public class UpdateConcurrencyException : Exception
    {
        public UpdateConcurrencyException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
