using System;

namespace InSystem
{
    /// <summary>
    /// Versions at which features of the console came in.
    /// </summary>
    public static class VersionChecker
    {
        /// <summary>
        /// The first version whose scanning servers update themselves (the AutoUpdate tables).
        /// </summary>
        public static readonly Version AutoUpdateIntroducedInVersion = new Version(8, 0);
    }
}
