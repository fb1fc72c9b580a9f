using System;
using System.Collections.Generic;

namespace PrineMex.Domain.Privacy
{
    /// <summary>
    /// The metrics sent to the metrics service.
    /// </summary>
    public class HandleResultsRequest
    {
        public Guid Installstate { get; set; }

        public BasicMetrics BasicMetrics { get; set; }

        public List<AdvancedMetricsQueryResult> AdvancedMetrics { get; set; }
    }
}
