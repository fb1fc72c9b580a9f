/*
 * Maps the cluster log entity to a table in a configurable schema, DataHub by default. The key is
 * a database-generated integer, the event columns are required, and Action may be null. Each log
 * must link to one cluster and one message. It may also link to a scanned, a source and a
 * destination node, and to a Hyper-V guest.
 */
using PrineMex.Domain.WindowsCluster;

namespace PrineMex.DL.Mappings.WindowsCluster
{
    public class WindowsClusterLogMap : LsEntityTypeConfiguration<WindowsClusterLog>
    {
        /// <summary>
        /// The schema overload does the mapping, so passing another schema name reuses the same
        /// configuration under a different schema.
        /// </summary>
        public WindowsClusterLogMap() : this(SchemaNames.DataHub) { }

        public WindowsClusterLogMap(string schema)
        {
            ToTable(TableNames.WindowsClusterLog, schema);

            HasKey(t => t.Id);
            // Identity makes the database assign Id on insert, so EF reads the value back after
            // saving instead of sending one.
            Property(t => t.Id)
                .HasColumnName(TableFieldNames.WindowsClusterLogId)
                .HasColumnType(GetDbType(DbTypes.Integer))
                .IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            // Properties
            Property(t => t.Action).HasColumnName(TableFieldNames.Action).HasColumnType(GetDbType(DbTypes.Integer)).IsOptional();
            Property(t => t.EventTimeCreated).HasColumnName(TableFieldNames.EventTimeCreated).HasColumnType(GetDbType(DbTypes.DateTime)).IsRequired();
            Property(t => t.EventId).HasColumnName(TableFieldNames.EventId).HasColumnType(GetDbType(DbTypes.Integer)).IsRequired();
            Property(t => t.EventLevelId).HasColumnName(TableFieldNames.EventLevelId).HasColumnType(GetDbType(DbTypes.Integer)).IsRequired();
            Property(t => t.LastChanged).HasColumnName(TableFieldNames.LastChanged).HasColumnType(GetDbType(DbTypes.DateTime)).IsRequired();

            // Relationships
            HasRequired(t => t.WindowsCluster)
                .WithMany()
                .HasForeignKey(d => d.WindowsClusterId);

            // The foreign key is named explicitly because its property, EventMessageId, does not
            // follow the name of the NtlogMessage navigation.
            HasRequired(t => t.NtlogMessage)
                .WithMany()
                .HasForeignKey(d => d.EventMessageId);

            // The log references the node type three times, so each relationship names its own
            // inverse collection on the node. Without these, EF could not tell which foreign key
            // fills which collection.
            HasOptional(t => t.WindowsClusterNode)
                .WithMany(t => t.WindowsClusterNodeScannedClusterLogs)
                .HasForeignKey(d => d.WindowsClusterNodeScannedId);

            HasOptional(t => t.WindowsClusterNodeSource)
                .WithMany(t => t.WindowsClusterNodeSourceClusterLogs)
                .HasForeignKey(d => d.WindowsClusterNodeSourceId);

            HasOptional(t => t.WindowsClusterNodeDestination)
                .WithMany(t => t.WindowsClusterNodeDestinationClusterLogs)
                .HasForeignKey(d => d.WindowsClusterNodeDestinationId);

            // WithMany() with no argument leaves the guest without a collection of its logs.
            HasOptional(t => t.HyperVGuest)
                .WithMany()
                .HasForeignKey(d => d.HyperVGuestId);
        }
    }
}
