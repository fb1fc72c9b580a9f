using System;

namespace PrineMex.Utilities.Exceptions
{
    /// <summary>
    /// Helpers that reach the exception at the bottom of a chain of inner exceptions.
    /// </summary>
    public static class ExceptionExtensions
    {
        /// <summary>
        /// The deepest inner exception; an aggregate with one inner exception counts as that one.
        /// </summary>
        public static Exception GetInnermostException(this Exception exception)
        {
            if (exception == null)
            {
                return null;
            }

            var current = exception;
            while (current.InnerException != null)
            {
                current = current.InnerException;
            }

            return current;
        }

        /// <summary>
        /// The message of the deepest inner exception, or defaultMessage when there is no exception.
        /// </summary>
        public static string GetInnermostExceptionMessage(this Exception exception, string defaultMessage = null)
        {
            return exception.GetInnermostException()?.Message ?? defaultMessage;
        }

        /// <summary>
        /// Sets target to the exception or the first of its inner exceptions that is a T; returns
        /// false and leaves target unchanged when there is none.
        /// </summary>
        public static bool TryCast<T>(this Exception exception, ref T target) where T : Exception
        {
            for (var current = exception; current != null; current = current.InnerException)
            {
                if (current is T found)
                {
                    target = found;
                    return true;
                }
            }

            return false;
        }
    }
}
