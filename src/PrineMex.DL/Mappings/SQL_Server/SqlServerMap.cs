/*
 * Maps the SqlServer entity onto the sql_server table. The constructor picks the schema, names the
 * table and makes SqlServerId a database-generated bigint key. It then ties each property to a
 * column of the same name, with an explicit SQL type, a length limit and a required or optional
 * flag. The Services collection that SqlServerServiceMap links back to is configured from the
 * service side, not here.
 */
using PrineMex.Domain.SQL_Server;
using System;
using System.ComponentModel.DataAnnotations.Schema;


namespace PrineMex.DL.Mappings.SQL_Server
{

    public class SqlServerMap : LsEntityTypeConfiguration<PrineMex.Domain.SQL_Server.SqlServer>
    {

        #region Constructors

        /// <summary>
        /// Passes "dbo" to the schema constructor, so without an argument the table resolves to
        /// dbo.sql_server.
        /// </summary>
        public SqlServerMap() :
            this("dbo")
        {
            // nothing more to do here
        }

        #endregion

        #region SqlServerMap

        /// <summary>
        /// Holds all of the configuration. Passing, for example, "audit" puts the same columns in
        /// audit.sql_server.
        /// </summary>
        public SqlServerMap(string schema)
        {
            // Mapping:
            ToTable("sql_server", schema);

            HasKey(x => x.SqlServerId);

            // Identity lets the database assign the key on insert, so a value set on a new entity
            // before saving is not the one stored. The bigint type must match the SqlServerId
            // foreign key column in sql_server_service.
            Property(x => x.SqlServerId)
                .HasColumnName("SqlServerId")
                .HasColumnType("bigint")
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(x => x.AssetId)
                .HasColumnName("AssetId")
                .HasColumnType("int")
                .IsRequired();

            // The nvarchar type with HasMaxLength(1024) gives nvarchar(1024), so a longer path
            // does not fit the column.
            Property(x => x.DataPath)
                .HasColumnName("DataPath").HasColumnType("nvarchar").HasMaxLength(1024).IsOptional();

            Property(x => x.FileVersion)
                .HasColumnName("FileVersion").HasColumnType("nvarchar").HasMaxLength(100).IsOptional();

            Property(x => x.InstallPath)
                .HasColumnName("InstallPath").HasColumnType("nvarchar").HasMaxLength(1024).IsOptional();

            // Stored as a nullable int rather than bit, unlike IsClustered below.
            Property(x => x.IsWow64)
                .HasColumnName("IsWow64")
                .HasColumnType("int")
                .IsOptional();

            Property(x => x.Language)
                .HasColumnName("Language")
                .HasColumnType("int")
                .IsOptional();

            Property(x => x.SkuName).HasColumnName("SkuName").HasColumnType("nvarchar").HasMaxLength(255).IsOptional();

            Property(x => x.SpLevel)
                .HasColumnName("SpLevel")
                .HasColumnType("int")
                .IsOptional();

            Property(x => x.Version).HasColumnName("Version").HasColumnType("nvarchar").HasMaxLength(255).IsOptional();

            Property(x => x.DisplayVersion).HasColumnName("DisplayVersion").HasColumnType("nvarchar").HasMaxLength(255).IsOptional();

            Property(x => x.LastChanged).HasColumnName("LastChanged").HasColumnType("datetime2").IsOptional();

            // ServiceName is the only text column marked required, so a row cannot be saved while
            // it is null.
            Property(x => x.ServiceName).HasColumnName("ServiceName").HasColumnType("nvarchar").HasMaxLength(255).IsRequired();

            // The authentication mode is kept as a required int column, not as text.
            Property(x => x.SqlAuthenticationMode)
                .HasColumnName("SqlAuthenticationMode")
                .HasColumnType("int")
                .IsRequired();

            Property(x => x.IsClustered)
                .HasColumnName("IsClustered")
                .HasColumnType("bit")
                .IsRequired();

            // ClusterId is optional and separate from the required IsClustered flag, and nothing
            // here ties the two together.
            Property(x => x.ClusterId)
                .HasColumnName("ClusterId")
                .HasColumnType("int")
                .IsOptional();

            // InstanceId is stored for the server, while the service map ignores its own
            // InstanceId property.
            Property(x => x.InstanceId)
                .HasColumnName("InstanceId")
                .HasColumnType("nvarchar")
                .HasMaxLength(255)
                .IsOptional();

            Property(x => x.InstanceName)
                .HasColumnName("InstanceName")
                .HasColumnType("nvarchar")
                .HasMaxLength(255)
                .IsOptional();
        }

        #endregion
    }

}
