/*
 * Maps SqlServerService onto the sql_server_service table with an identity int key. Through the
 * SqlServerId foreign key, each service row must belong to one SqlServer, which lists its services
 * in Services. The InstanceId property of the service entity is left out of the table.
 */
using PrineMex.Domain.SQL_Server;
using System.ComponentModel.DataAnnotations.Schema;


namespace PrineMex.DL.Mappings.SQL_Server
{

    public class SqlServerServiceMap : LsEntityTypeConfiguration<PrineMex.Domain.SQL_Server.SqlServerService>
    {

        #region Constructors

        public SqlServerServiceMap() :
            this("dbo")
        {
            // nothing more to do here
        }

        #endregion

        #region SqlServerServiceMap

        public SqlServerServiceMap(string schema)
        {
            // Mapping:
            ToTable("sql_server_service", schema);

            HasKey(x => x.Id);

            Property(x => x.Id)
                .HasColumnName("Id")
                .HasColumnType("int")
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // This column must stay bigint so it matches the SqlServerId key set in SqlServerMap.
            Property(x => x.SqlServerId)
                .HasColumnName("SqlServerId")
                .HasColumnType("bigint")
                .IsRequired();

            Property(x => x.State).HasColumnName("State").HasColumnType("int").IsOptional();

            Property(x => x.StartupType).HasColumnName("StartupType").HasColumnType("int").IsOptional();

            // The relationship after Name binds SqlServerId to the SqlServer navigation, so a
            // service cannot be saved without a parent server.
            Property(x => x.Name).HasColumnName("Name").HasColumnType("nvarchar").IsOptional().HasMaxLength(255);
            // Relationships:
            HasRequired(x => x.SqlServer)
                .WithMany(x => x.Services)
                .HasForeignKey(x => x.SqlServerId);

            // Ignore keeps InstanceId out of the table, so values set on it are neither saved nor
            // loaded.
            Ignore(x => x.InstanceId);
        }

        #endregion
    }
}
