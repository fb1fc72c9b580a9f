using System;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by SystemPackageMap.
    /// </summary>
    public class SystemPackage
    {
        public int Id { get; set; }

        public string PackageName { get; set; }

        public string Description { get; set; }

        public DateTime Created { get; set; }

        public DateTime? Lastchanged { get; set; }

        public string Createdby { get; set; }

        public string Changedby { get; set; }

        public bool Enabled { get; set; }

        public int? ShutdownOption { get; set; }

        public int? ShutdownTime { get; set; }

        public int Timeout { get; set; }

        public bool Rescan { get; set; }

        public int RunMode { get; set; }
    }
}
