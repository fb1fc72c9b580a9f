using System;

namespace PrineMex.Utilities.Exceptions
{
    /// <summary>
    /// Thrown when an AirWatch server cannot be scanned as it is (for example when it does not run
    /// the Advanced edition or higher).
    /// </summary>
    public class AirWatchException : Exception
    {
        public AirWatchException(string message)
            : base(message)
        {
        }
    }
}
