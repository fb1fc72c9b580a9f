/*
 * Maps the dequeue log entry entity onto the AzureDequeueLogEntries table for Entity Framework 6.
 * It gives each column its name, type name, null rule and length limit, and links each entry
 * optionally to an Azure identity. The parameterless constructor passes "dbo", so only callers of
 * the schema overload place the table in another schema.
 */
namespace PrineMex.DL.Mappings.Azure
{
    #region Directives

    using PrineMex.Domain.AzureScanning;
    using System.Data.Entity.ModelConfiguration;

    #endregion Directives

    public class AzureDequeueLogEntryMap : LsEntityTypeConfiguration<AzureDequeueLogEntry>
    {
        #region // Methods

        public AzureDequeueLogEntryMap()
            : this("dbo")
        {
        }

        public AzureDequeueLogEntryMap(string schema)
        {
            // The schema argument chooses where the table lives; through the default constructor
            // this becomes dbo.AzureDequeueLogEntries.
            ToTable("AzureDequeueLogEntries", schema);
            HasKey(i => i.Id);

            // With identity generation the database assigns Id on insert and Entity Framework
            // reads it back after SaveChanges, so a value set on a new entity is not sent.
            Property(i => i.Id).HasColumnName("Id").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            Property(i => i.AssetName).HasColumnName("AssetName").HasColumnType(GetDbType("NVARCHAR")).IsRequired().HasMaxLength(255);
            // Timestamp is an ordinary DATETIME2 column here, not a row version, so it plays no
            // part in concurrency checks.
            Property(i => i.Timestamp).HasColumnName("Timestamp").HasColumnType(GetDbType("DATETIME2")).IsRequired();
            Property(i => i.ResourceId).HasColumnName("ResourceId").HasColumnType(GetDbType("NVARCHAR")).IsRequired().HasMaxLength(400);
            Property(i => i.ResourceType).HasColumnName("ResourceType").HasColumnType(GetDbType("NVARCHAR")).IsRequired().HasMaxLength(400);
            Property(i => i.OperationName).HasColumnName("OperationName").HasColumnType(GetDbType("NVARCHAR")).IsRequired().HasMaxLength(1000);
            Property(i => i.Status).HasColumnName("Status").HasColumnType(GetDbType("NVARCHAR")).IsRequired().HasMaxLength(255);
            // SubStatus and StatusCheckTime are the only optional columns, so a null in any other
            // mapped string fails Entity Framework validation before the insert.
            Property(i => i.SubStatus).HasColumnName("SubStatus").HasColumnType(GetDbType("NVARCHAR")).IsOptional().HasMaxLength(255);
            Property(i => i.ObtainedDate).HasColumnName("ObtainedDate").HasColumnType(GetDbType("DATETIME2")).IsRequired();
            Property(i => i.StatusCheckTime).HasColumnName("StatusCheckTime").HasColumnType(GetDbType("DATETIME2")).IsOptional();
            Property(i => i.RetryCount).HasColumnName("RetryCount").HasColumnType(GetDbType("int")).IsRequired();
            Property(i => i.ResourceGroupId).HasColumnName("ResourceGroupId").HasColumnType(GetDbType("NVARCHAR")).IsRequired().HasMaxLength(100);
            Property(i => i.TenantId).HasColumnName("TenantId").HasColumnType(GetDbType("NVARCHAR")).IsRequired().HasMaxLength(100);
            Property(i => i.Location).HasColumnName("Location").HasColumnType(GetDbType("NVARCHAR")).IsRequired().HasMaxLength(150);
            Property(i => i.SubscriptionId).HasColumnName("SubscriptionId").HasColumnType(GetDbType("NVARCHAR")).IsRequired().HasMaxLength(400);
            // The IdentityQueryType property is stored in a column named DiscoveryMethod, so SQL
            // written against the table must use that column name.
            Property(i => i.IdentityQueryType).HasColumnName("DiscoveryMethod").HasColumnType(GetDbType("NVARCHAR")).IsRequired().HasMaxLength(200);

            // The foreign key AzureIdentityKey may be null, so an entry can exist with no
            // identity. AzureDequeueLogEntries on the identity is the other side of this same
            // relationship, so both navigations describe one link.
            HasOptional(i => i.AzureIdentity).WithMany(a => a.AzureDequeueLogEntries).HasForeignKey(i => i.AzureIdentityKey);
        }

        #endregion // Methods
    }
}
