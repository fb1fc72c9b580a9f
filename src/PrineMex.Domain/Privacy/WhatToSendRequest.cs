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
    }
}
