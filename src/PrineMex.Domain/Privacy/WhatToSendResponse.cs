using System.Collections.Generic;

namespace PrineMex.Domain.Privacy
{
    /// <summary>
    /// Which metrics the metrics service wants, and the advanced metric queries to add, change or
    /// remove.
    /// </summary>
    public class WhatToSendResponse
    {
        public bool SendBasicMetrics { get; set; }

        public bool SendAdvancedMetrics { get; set; }

        public List<AmqDefinition> AmqDefinitions { get; set; }
    }
}
