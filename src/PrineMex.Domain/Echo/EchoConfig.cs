using System;
using System.Collections.Generic;

namespace PrineMex.Domain.Echo
{
    /// <summary>
    /// The general settings handed to an agent: retries, the files, registry values and serials
    /// to read, its schedule and the servers it reports to.
    /// </summary>
    public class EchoConfig
    {
        public int? RetrySendAttempts { get; set; }

        public int? RetrySendTime { get; set; }

        public DateTime? LastChanged { get; set; }

        public List<SystemFile> SystemFiles { get; set; }

        public List<SystemRegistry> SystemRegistries { get; set; }

        public List<SystemSerial> SystemSerials { get; set; }

        public SystemSchedule Schedule { get; set; }

        public List<EchoGroupUrl> EchoGroupUrls { get; set; }
    }
}
