/*
 * Maps the Datastore entity onto the tbl_Datastore table for Entity Framework, giving each column
 * a Datastore_ prefix and taking its SQL type from the inherited GetDbType helper. The
 * parameterless constructor passes the inherited DefaultSchema to the schema constructor, so all
 * mapping steps live in one place and both constructors produce the same model.
 */
using PrineMex.Domain.vCenter;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace PrineMex.DL.Mappings.Vmware
{
    /// <summary>
    /// Represents an EF mapping configuration for datastore
    /// </summary>
    public class DatastoreMap : LsEntityTypeConfiguration<Datastore>
    {
        /// <summary>
        /// Hands the base class's DefaultSchema to the schema overload so registering the map
        /// without a schema still yields the full mapping.
        /// </summary>
        public DatastoreMap() : this(DefaultSchema)
        {
        }

        public DatastoreMap(string schema)
        {
            //Table 
            ToTable("tbl_Datastore", schema);
            // Id is the only key; with the Identity option set below, the database assigns it on
            // insert and EF reads it back, so new datastores need no Id set in code.
            HasKey(m => m.Id);

            //Properties
            Property(m => m.Id).HasColumnName("Datastore_Id").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // The foreign ids here are all optional, so a datastore row can exist without a host,
            // datacenter or datastore cluster, and those columns stay NULL until set.
            Property(m => m.HostId).HasColumnName("Datastore_HostId").HasColumnType(GetDbType("int")).IsOptional();
            // The 256 limit sizes the column when EF creates the schema and is also checked by EF
            // validation before saving.
            Property(m => m.InternalKey).HasColumnName("Datastore_InternalKey").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(256);
            Property(m => m.DatacenterId).HasColumnName("Datastore_DatacenterId").HasColumnType(GetDbType("int")).IsOptional();
            Property(m => m.DatastoreClusterId).HasColumnName("Datastore_DatastoreClusterId").HasColumnType(GetDbType("int")).IsOptional();
            Property(m => m.Uncommitted).HasColumnName("Datastore_Uncommitted").HasColumnType(GetDbType("bigint")).IsOptional();
            Property(m => m.Accessible).HasColumnName("Datastore_Accessible").HasColumnType(GetDbType("bit")).IsOptional();
            Property(m => m.MultipleHostAccess).HasColumnName("Datastore_MultipleHostAccess").HasColumnType(GetDbType("bit")).IsOptional();
            Property(m => m.Type).HasColumnName("Datastore_Type").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(50);
            Property(m => m.MaintenanceMode).HasColumnName("Datastore_MaintenanceMode").HasColumnType(GetDbType("nvarchar")).IsOptional().HasMaxLength(50);
            Property(m => m.MaxPhysicalRdmFileSize).HasColumnName("Datastore_MaxPhysicalRdmFileSize").HasColumnType(GetDbType("bigint")).IsOptional();
            Property(m => m.MaxVirtualRdmFileSize).HasColumnName("Datastore_MaxVirtualRdmFileSize").HasColumnType(GetDbType("bigint")).IsOptional();
            Property(m => m.MaxFileSize).HasColumnName("Datastore_MaxFileSize").HasColumnType(GetDbType("bigint")).IsOptional();
            Property(m => m.MaxVirtualDiskCapacity).HasColumnName("Datastore_MaxVirtualDiskCapacity").HasColumnType(GetDbType("bigint")).IsOptional();
            Property(m => m.MaxMemoryFileSize).HasColumnName("Datastore_MaxMemoryFileSize").HasColumnType(GetDbType("bigint")).IsOptional();
            Property(m => m.Timestamp).HasColumnName("Datastore_Timestamp").HasColumnType(GetDbType("datetime")).IsOptional();

            // Declares the one-to-many navigation to Disks with no inverse or foreign key named,
            // so EF conventions decide which disk column links back to a datastore.
            HasMany(d => d.Disks);
        }
    }
}
