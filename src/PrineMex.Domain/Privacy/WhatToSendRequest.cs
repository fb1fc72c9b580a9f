using System;

namespace PrineMex.Domain.Privacy
{
    /// <summary>
    /// Asks the metrics service which metrics this installation should send.
    /// </summary>
    public class WhatToSendRequest
    {
        public Guid Installstate { get; set; }

        public bool AllowsAdvancedMetrics { get; set; }

        /// <summary>
        /// The metric queries the installation holds, so the service can tell which to add, change or remove.
        /// </summary>
        public System.Collections.Generic.List<AmqDefinitionInfo> AmqDefinitions { get; set; } = new System.Collections.Generic.List<AmqDefinitionInfo>();
    }
}
