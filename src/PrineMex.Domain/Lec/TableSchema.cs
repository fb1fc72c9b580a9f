using System.Collections.Generic;

namespace PrineMex.Domain.Lec
{
    /// <summary>
    /// A table of the database with its columns, primary key and foreign keys.
    /// </summary>
    public class TableSchema
    {
        public TableSchema(string name, string schema)
        {
            this.Name = name;
            this.Schema = schema;
        }

        public string Name { get; }

        public string Schema { get; }

        /// <summary>
        /// The bare table name, e.g. tblAssets; the change tracking triggers are named after it.
        /// </summary>
        public string TableName
        {
            get { return this.Name; }
        }

        public string TableSchemaName
        {
            get { return this.Schema; }
        }

        /// <summary>
        /// The schema-qualified name, e.g. [dbo].[tblAssets].
        /// </summary>
        public string ToSqlString()
        {
            return string.IsNullOrEmpty(this.Schema) ? "[" + this.Name + "]" : "[" + this.Schema + "].[" + this.Name + "]";
        }

        public List<ColumnSchema> Columns { get; } = new List<ColumnSchema>();

        public List<string> PrimaryKey { get; } = new List<string>();

        public List<ForeignKeySchema> ForeignKeys { get; } = new List<ForeignKeySchema>();

        public override string ToString()
        {
            return this.ToSqlString();
        }
    }
}
