using System;

namespace PrineMex.Domain.Privacy
{
    /// <summary>
    /// A metric query the installation holds, as the metrics service is told of it.
    /// </summary>
    public class AmqDefinitionInfo
    {
        public AmqDefinitionInfo()
        {
        }

        public AmqDefinitionInfo(AmqDefinition definition)
        {
            Id = definition.Id;
            LastUpdateDate = definition.LastUpdateDate;
        }

        public Guid Id { get; set; }

        public DateTime LastUpdateDate { get; set; }
    }
}
