using System.Collections.Concurrent;
using System.Data;

namespace PrineMex.Utilities
{
    /// <summary>
    /// Counts the database connections alive in the process, per place in the code that created
    /// them, so a leak shows up as a growing count. A connection is counted until it is disposed.
    /// </summary>
    public static class ConnectionCounter
    {
        private static readonly ConcurrentDictionary<string, int> Counts = new ConcurrentDictionary<string, int>();

        /// <summary>
        /// Counts the connection under its creation site; a null connection is ignored.
        /// </summary>
        public static void RegisterConnection(IDbConnection connection, bool isEntityFramework, int sourceLineNumber, string memberName, string sourceFilePath)
        {
            var component = connection as System.ComponentModel.Component;
            if (component == null)
            {
                return;
            }

            string site = (isEntityFramework ? "EF " : "") + sourceFilePath + ":" + sourceLineNumber + " " + memberName;
            Counts.AddOrUpdate(site, 1, (key, count) => count + 1);
            component.Disposed += (sender, args) => Counts.AddOrUpdate(site, 0, (key, count) => count - 1);
        }
    }
}
