/*
 * Maps SqlServerClusterNode entities to the SQL_SERVER_CLUSTER_NODES table with an identity key
 * and a required name. It also ties each node to its owning cluster.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.SQL_Server;

namespace PrineMex.DL.Mappings
{
    sealed class SqlServerClusterNodeMapping : LsEntityTypeConfiguration<SqlServerClusterNode>
    {
        public SqlServerClusterNodeMapping() : this(DBNames.Default)
        {
            
        }


        public SqlServerClusterNodeMapping(string schema)
        {
            // Order among these fluent calls does not change the resulting model.
            this.ToTable("SQL_SERVER_CLUSTER_NODES", schema);
            this.HasKey(t => t.Id);

            this.Property(t => t.Id)
                .HasColumnName("Id")
                .HasColumnType(GetDbType(DBDataTypes.Int))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.Property(t => t.Name)
                .HasColumnName("Name")
                .HasColumnType(GetDbType(DBDataTypes.NVarChar))
                .HasMaxLength(255)
                .IsRequired();
            

            // Required relationship: ClusterId cannot be null, and the cluster's ClusterNodes
            // collection lists its nodes.
            this
                .HasRequired(t => t.Cluster)
                .WithMany(c => c.ClusterNodes)
                .HasForeignKey(t => t.ClusterId);
        }
    }
}
