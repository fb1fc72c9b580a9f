namespace PrineMex.Utilities.Data
{
    /// <summary>
    /// A table joined into a batched delete: TableName ON parent.ParentPrimaryKey = TableName.ChildPrimaryKey.
    /// </summary>
    public class JoinTable
    {
        public JoinTable(string tableName, string primaryKey)
            : this(tableName, primaryKey, primaryKey)
        {
        }

        public JoinTable(string tableName, string parentPrimaryKey, string childPrimaryKey)
        {
            this.TableName = tableName;
            this.ParentPrimaryKey = parentPrimaryKey;
            this.ChildPrimaryKey = childPrimaryKey;
        }

        public string TableName { get; }

        public string ParentPrimaryKey { get; }

        public string ChildPrimaryKey { get; }
    }
}
