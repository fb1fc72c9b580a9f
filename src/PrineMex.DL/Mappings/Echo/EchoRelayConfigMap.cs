/*
 * Configures how EchoRelayConfig entities are stored in one Guid-keyed table, with each column
 * named from the EchoRelayConfig table name plus a column name constant. The enabled and request
 * flags, the retry settings, Created and LastChanged are required. The two sync times and the
 * error message may be null, and each row must link to a scan server.
 */
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain.Echo;

namespace PrineMex.DL.Mappings.Echo
{
    public class EchoRelayConfigMap : LsEntityTypeConfiguration<EchoRelayConfig>
    {
        /// <summary>
        /// This parameterless constructor passes dbo to the schema constructor when no schema is
        /// given.
        /// </summary>
        public EchoRelayConfigMap()
		    : this(LsSchemas.dbo)
		{ }

        public EchoRelayConfigMap(string schema)
        {
            ToTable(LsTableNames.EchoRelayConfig, schema);
            
            // Primary	
            HasKey(t => new
            {
                t.Id                   
            });

            // Properties
            Property(t => t.Id).HasColumnName(LsTableNames.EchoRelayConfig + LsColumnNames.Id).HasColumnType(GetDbType(LsTypeNames.Guid)).IsRequired();
            Property(t => t.Enabled).HasColumnName(LsTableNames.EchoRelayConfig + LsColumnNames.Enabled).HasColumnType(GetDbType(LsTypeNames.Boolean)).IsRequired();
            Property(t => t.RetrySendAttempts).HasColumnName(LsTableNames.EchoRelayConfig + LsColumnNames.RetrySendAttempts).HasColumnType(GetDbType(LsTypeNames.Int)).IsRequired();
            Property(t => t.RetrySendTime).HasColumnName(LsTableNames.EchoRelayConfig + LsColumnNames.RetrySendTime).HasColumnType(GetDbType(LsTypeNames.Int)).IsRequired();
            Property(t => t.Created).HasColumnName(LsTableNames.EchoRelayConfig + LsColumnNames.Created).HasColumnType(GetDbType(LsTypeNames.Date)).IsRequired();
            Property(t => t.LastChanged).HasColumnName(LsTableNames.EchoRelayConfig + LsColumnNames.LastChanged).HasColumnType(GetDbType(LsTypeNames.Date)).IsRequired();
            // These two timestamps are optional, so rows may be saved with them null, unlike
            // Created and LastChanged.
            Property(t => t.LastDataSync).HasColumnName(LsTableNames.EchoRelayConfig + LsColumnNames.LastDataSync).HasColumnType(GetDbType(LsTypeNames.Date)).IsOptional();
            Property(t => t.LastConfigSync).HasColumnName(LsTableNames.EchoRelayConfig + LsColumnNames.LastConfigSync).HasColumnType(GetDbType(LsTypeNames.Date)).IsOptional();
            Property(t => t.RequestValidation).HasColumnName(LsTableNames.EchoRelayConfig + LsColumnNames.RequestValidation).HasColumnType(GetDbType(LsTypeNames.Boolean)).IsRequired();
            Property(t => t.RequestOverride).HasColumnName(LsTableNames.EchoRelayConfig + LsColumnNames.RequestOverride).HasColumnType(GetDbType(LsTypeNames.Boolean)).IsRequired();
            Property(t => t.OverrideAvailable).HasColumnName(LsTableNames.EchoRelayConfig + LsColumnNames.OverrideAvailable).HasColumnType(GetDbType(LsTypeNames.Boolean)).IsRequired();
            Property(t => t.RequestDisable).HasColumnName(LsTableNames.EchoRelayConfig + LsColumnNames.RequestDisable).HasColumnType(GetDbType(LsTypeNames.Boolean)).IsRequired();
            // No maximum length is set here, unlike the 256-character cap on the Url column in
            // EchoUrlMap.
            Property(t => t.RelayErrorMessage).HasColumnName(LsTableNames.EchoRelayConfig + LsColumnNames.RelayErrorMessage).HasColumnType(GetDbType(LsTypeNames.String)).IsOptional();

            // Relationships
            HasRequired(t => t.ScanServer).WithMany().Map(m => m.MapAssociation("Scanserver_Id", "URN_Server_ID").IsNavigationKey());
        }
    }
}
