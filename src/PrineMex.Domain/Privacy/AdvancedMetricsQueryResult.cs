using System;

namespace PrineMex.Domain.Privacy
{
    /// <summary>
    /// The outcome of one advanced metric query: its rows, or why it did not run.
    /// </summary>
    public class AdvancedMetricsQueryResult
    {
        public Guid AmqDefinitionId { get; set; }

        public object Result { get; set; }

        public string ErrorMessage { get; set; }
    }
}
