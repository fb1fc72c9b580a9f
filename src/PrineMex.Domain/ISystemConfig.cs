using System;

namespace PrineMex.Domain
{
    /// <summary>
    /// The service's system configuration values that are shared in the process.
    /// </summary>
    public interface ISystemConfig
    {
        int? Schemaversion { get; set; }

        DateTime LastUpdateCheck { get; set; }
    }
}
