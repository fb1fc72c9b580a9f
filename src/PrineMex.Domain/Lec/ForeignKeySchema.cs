using System.Collections.Generic;

namespace PrineMex.Domain.Lec
{
    /// <summary>
    /// A foreign key of a table: the referenced table and the column pairs, in key order.
    /// </summary>
    public class ForeignKeySchema
    {
        public string Name { get; set; }

        public bool CascadeOnDelete { get; set; }

        public string ForeignTableName { get; set; }

        /// <summary>
        /// The table the key points at.
        /// </summary>
        public string AssociatedTableName
        {
            get { return this.ForeignTableName; }
        }

        public List<RelationSchema> Columns { get; } = new List<RelationSchema>();
    }
}
