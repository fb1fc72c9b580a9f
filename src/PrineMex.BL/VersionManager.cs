using System;
using System.Reflection;

using PrineMex.IBL;

namespace PrineMex.BL
{
    /// <inheritdoc />
    public class VersionManager : IVersionManager
    {
        /// <inheritdoc />
        public Version GetCurrent() => Assembly.GetEntryAssembly().GetName().Version;
    }
}
