namespace PrineMex.Domain.Lec
{
    /// <summary>
    /// A column of a table as the catalog describes it.
    /// </summary>
    public class ColumnSchema
    {
        public string ColumnName { get; set; }

        public string ColumnType { get; set; }

        public bool IsNullable { get; set; }

        public bool IsIdentity { get; set; }

        public bool IsCaseSensitive { get; set; }

        public string DefaultValue { get; set; }

        /// <summary>
        /// An xml column: change tracking triggers of its table cannot read the trigger tables.
        /// </summary>
        public bool Xml { get; set; }

        /// <summary>
        /// A column whose changes alone do not make an update worth recording.
        /// </summary>
        public bool Movable { get; set; }
    }
}
