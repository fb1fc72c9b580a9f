using System;

namespace PrineMex.Domain.Api.Lec
{
    /// <summary>
    /// The keys that identify the installation whose records are sent.
    /// </summary>
    public class LecInstallation
    {
        public Guid? ClientKey { get; set; }

        public Guid? InstallKey { get; set; }
    }
}
