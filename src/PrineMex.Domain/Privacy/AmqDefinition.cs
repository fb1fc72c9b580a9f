using System;

namespace PrineMex.Domain.Privacy
{
    /// <summary>
    /// Entity mapped by AMQDefinitionMap.
    /// </summary>
    public class AmqDefinition
    {
        public Guid Id { get; set; }

        public string Description { get; set; }

        public string PrerequisiteSql { get; set; }

        public string Sql { get; set; }

        public string Title { get; set; }

        public DateTime LastUpdateDate { get; set; }

        public string Data { get; set; }

        public string CrudAction { get; set; }
    }
}
