using System;


namespace Ralvorix.Remote.Core
{
    /// <summary>
    /// Logs debug or error information
    /// </summary>
    public class Logging
    {
        /// <summary>
        /// Logs the specified ex.
        /// </summary>
        /// <param name="ex">The ex.</param>
        public static void Log(Exception ex)
        {
            // The message and stack trace are joined with one space. ex must not be null.
            Log(ex.Message + " " + ex.StackTrace);
        }
        /// <summary>
        /// Logs the specified ex.
        /// </summary>
        /// <param name="ex">The ex.</param>
        /// <param name="message">The message.</param>
        public static void Log(Exception ex, string message)
        {
            // The caller's message comes first, then the exception message and the stack trace.
            Log(message + " " + ex.Message + " " + ex.StackTrace);
        }

        /// <summary>
        /// Logs the specified text.
        /// </summary>
        /// <param name="text">The text.</param>
        public static void Log(string text)
        {
            var debugline = DateTime.Now + ": " + text;
        }
    }
}
