/*
 * Maps SqlServerCluster to the tblSQLClusters table, whose name differs from the entity's, with an
 * identity key and a required name capped at 255 characters; the parameterless constructor uses
 * the dbo schema.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain.SQL_Server;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.DL.Mappings.SQL_Server
{
    public class SqlServerClusterMap: LsEntityTypeConfiguration<SqlServerCluster>
    {
        public SqlServerClusterMap() : this("dbo")
        {
        }

        /// <summary>
        /// Pass another schema here to place the table outside dbo.
        /// </summary>
        public SqlServerClusterMap(string schema)
        {
            ToTable("tblSQLClusters", schema);

            HasKey(a => a.Id);

            Property(s => s.Id).
                HasColumnName("id").
                HasColumnType(typeof(int).GetDbType()).
                IsRequired().
                HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(s => s.Name).
                HasColumnName("name").
                HasColumnType(typeof(string).GetDbType()).
                IsRequired().
                HasMaxLength(255);
        }
    }
}
