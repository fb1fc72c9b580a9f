namespace PrineMex.Domain.Lec
{
    /// <summary>
    /// One column pair of a foreign key.
    /// </summary>
    public class RelationSchema
    {
        public string ColumnName { get; set; }

        public string ForeignColumnName { get; set; }

        public bool IsNullable { get; set; }
    }
}
