/*
 * Maps the Office365ActiveSyncDevice entity to the Office365ActiveSyncDeviceData table through the
 * Entity Framework fluent API. All the configuration runs in the schema-taking constructor, and
 * the parameterless constructor forwards to it with "o365". Each property is bound to a column
 * whose name is the property name prefixed with AASDevData. Each column gets a type from the
 * inherited GetDbType helper and is marked required or optional. Text columns also get a maximum
 * length.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.Office365;

namespace PrineMex.DL.Mappings.Office365
{
    /// <summary>
    /// Inherits ToTable, HasKey, Property and GetDbType from LsEntityTypeConfiguration, so column
    /// types come from that base class rather than being written out here.
    /// </summary>
    public class Office365ActiveSyncDeviceMap : LsEntityTypeConfiguration<Office365ActiveSyncDevice>
    {
        /// <summary>
        /// Used when the map is created without arguments, so the table lands in the "o365" schema.
        /// </summary>
        public Office365ActiveSyncDeviceMap() : this("o365")
        {
        }

        /// <summary>
        /// Lets a caller place the same table layout in another schema; the schema string is passed
        /// straight to ToTable.
        /// </summary>
        public Office365ActiveSyncDeviceMap(string schema)
        {
            // The entity name and the table name differ, so without this call Entity Framework
            // would fall back to its own naming convention.
            ToTable("Office365ActiveSyncDeviceData", schema);
            // Id is the only key member, so each device row is identified by this one column.
            HasKey(e => e.Id);

            // Identity tells Entity Framework that the database assigns Id on insert, so a value
            // set on a new entity is not sent and is replaced by the generated one after saving.
            Property(e => e.Id)
                .HasColumnName("AASDevDataId")
                .HasColumnType(GetDbType(SqlDatabaseType.Int))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // The only column besides the key that is marked required; every other column in this
            // map accepts NULL.
            Property(e => e.OrganizationId)
                .HasColumnName("AASDevDataOrganizationId")
                .HasColumnType(GetDbType(SqlDatabaseType.Int))
                .IsRequired();

            // The text columns use NVarChar with a declared maximum length; Entity Framework
            // validation rejects longer values before saving, so widening a column here without
            // widening it in the database breaks the match between the two.
            Property(e => e.ClientType)
                .HasColumnName("AASDevDataClientType")
                .HasColumnType(GetDbType(SqlDatabaseType.NVarChar))
                .IsOptional()
                .HasMaxLength(150);

            Property(e => e.DeviceAccessControlRule)
                .HasColumnName("AASDevDataDeviceAccessControlRule")
                .HasColumnType(GetDbType(SqlDatabaseType.NVarChar))
                .IsOptional()
                .HasMaxLength(150);

            Property(e => e.DeviceAccessState)
                .HasColumnName("AASDevDataDeviceAccessState")
                .HasColumnType(GetDbType(SqlDatabaseType.NVarChar))
                .IsOptional()
                .HasMaxLength(150);

            // The lengths vary by column: the reason uses 256 while the state next to it uses 150,
            // so check each limit on its own rather than assuming one width.
            Property(e => e.DeviceAccessStateReason)
                .HasColumnName("AASDevDataDeviceAccessStateReason")
                .HasColumnType(GetDbType(SqlDatabaseType.NVarChar))
                .IsOptional()
                .HasMaxLength(256);

            Property(e => e.DeviceActiveSyncVersion)
                .HasColumnName("AASDevDataDeviceActiveSyncVersion")
                .HasColumnType(GetDbType(SqlDatabaseType.NVarChar))
                .IsOptional()
                .HasMaxLength(150);

            Property(e => e.DeviceFriendlyName)
                .HasColumnName("AASDevDataDeviceFriendlyName")
                .HasColumnType(GetDbType(SqlDatabaseType.NVarChar))
                .IsOptional()
                .HasMaxLength(256);

            Property(e => e.Name)
                .HasColumnName("AASDevDataName")
                .HasColumnType(GetDbType(SqlDatabaseType.NVarChar))
                .IsOptional()
                .HasMaxLength(256);

            Property(e => e.DeviceId)
                .HasColumnName("AASDevDataDeviceId")
                .HasColumnType(GetDbType(SqlDatabaseType.NVarChar))
                .IsOptional()
                .HasMaxLength(100);

            Property(e => e.DeviceModel)
                .HasColumnName("AASDevDataDeviceModel")
                .HasColumnType(GetDbType(SqlDatabaseType.NVarChar))
                .IsOptional()
                .HasMaxLength(256);

            Property(e => e.DeviceOs)
                .HasColumnName("AASDevDataDeviceOs")
                .HasColumnType(GetDbType(SqlDatabaseType.NVarChar))
                .IsOptional()
                .HasMaxLength(256);

            Property(e => e.DevicePolicyApplicationStatus)
                .HasColumnName("AASDevDataDevicePolicyApplicationStatus")
                .HasColumnType(GetDbType(SqlDatabaseType.NVarChar))
                .IsOptional()
                .HasMaxLength(150);

            Property(e => e.DeviceType)
                .HasColumnName("AASDevDataDeviceType")
                .HasColumnType(GetDbType(SqlDatabaseType.NVarChar))
                .IsOptional()
                .HasMaxLength(256);

            // The widest text column in the map at 500 characters, since user-agent strings run
            // longer than the other device fields.
            Property(e => e.DeviceUserAgent)
                .HasColumnName("AASDevDataDeviceUserAgent")
                .HasColumnType(GetDbType(SqlDatabaseType.NVarChar))
                .IsOptional()
                .HasMaxLength(500);

            // This column and the two after it hold separate optional DateTime stamps for one
            // wipe, so a row can record a request with no send or acknowledgement time.
            Property(e => e.DeviceWipeRequestTime)
                .HasColumnName("AASDevDataDeviceWipeRequestTime")
                .HasColumnType(GetDbType(SqlDatabaseType.DateTime))
                .IsOptional();

            Property(e => e.DeviceWipeSentTime)
                .HasColumnName("AASDevDataDeviceWipeSentTime")
                .HasColumnType(GetDbType(SqlDatabaseType.DateTime))
                .IsOptional();

            Property(e => e.DeviceWipeAckTime)
                .HasColumnName("AASDevDataDeviceWipeAckTime")
                .HasColumnType(GetDbType(SqlDatabaseType.DateTime))
                .IsOptional();

            Property(e => e.FirstSyncTime)
                .HasColumnName("AASDevDataFirstSyncTime")
                .HasColumnType(GetDbType(SqlDatabaseType.DateTime))
                .IsOptional();

            // A UniqueIdentifier column that is optional and separate from the integer key, so
            // Guid is not used to identify the row.
            Property(e => e.Guid)
                .HasColumnName("AASDevDataGuid")
                .HasColumnType(GetDbType(SqlDatabaseType.UniqueIdentifier))
                .IsOptional();

            Property(e => e.Identity)
                .HasColumnName("AASDevDataIdentity")
                .HasColumnType(GetDbType(SqlDatabaseType.NVarChar))
                .IsOptional()
                .HasMaxLength(256);

            Property(e => e.LastPolicyUpdateTime)
                .HasColumnName("AASDevDataLastPolicyUpdateTime")
                .HasColumnType(GetDbType(SqlDatabaseType.DateTime))
                .IsOptional();

            Property(e => e.LastSyncAttemptTime)
                .HasColumnName("AASDevDataLastSyncAttemptTime")
                .HasColumnType(GetDbType(SqlDatabaseType.DateTime))
                .IsOptional();

            Property(e => e.LastSuccessSync)
                .HasColumnName("AASDevDataLastSuccessSync")
                .HasColumnType(GetDbType(SqlDatabaseType.DateTime))
                .IsOptional();

            Property(e => e.LastDeviceWipeRequestor)
                .HasColumnName("AASDevDataLastDeviceWipeRequestor")
                .HasColumnType(GetDbType(SqlDatabaseType.NVarChar))
                .IsOptional()
                .HasMaxLength(256);

            Property(e => e.Mailbox)
                .HasColumnName("AASDevDataMailbox")
                .HasColumnType(GetDbType(SqlDatabaseType.NVarChar))
                .IsOptional()
                .HasMaxLength(256);

            // Limited to 20 characters, the smallest text width in this map.
            Property(e => e.DeviceImei)
                .HasColumnName("AASDevDataDeviceImei")
                .HasColumnType(GetDbType(SqlDatabaseType.NVarChar))
                .IsOptional()
                .HasMaxLength(20);

            Property(e => e.DeviceOSLanguage)
                .HasColumnName("AASDevDataDeviceOSLanguage")
                .HasColumnType(GetDbType(SqlDatabaseType.NVarChar))
                .IsOptional()
                .HasMaxLength(50);

            Property(e => e.DevicePhoneNumber)
                .HasColumnName("AASDevDataDevicePhoneNumber")
                .HasColumnType(GetDbType(SqlDatabaseType.NVarChar))
                .IsOptional()
                .HasMaxLength(50);

            Property(e => e.DeviceMobileOperator)
                .HasColumnName("AASDevDataDeviceMobileOperator")
                .HasColumnType(GetDbType(SqlDatabaseType.NVarChar))
                .IsOptional()
                .HasMaxLength(100);

            // The last property mapped; a new entity property that gets no mapping here falls back
            // to Entity Framework's conventions for its column name and type.
            Property(e => e.NumberOfFoldersSynced)
                .HasColumnName("AASDevDataNumberOfFoldersSynced")
                .HasColumnType(GetDbType(SqlDatabaseType.Int))
                .IsOptional();

        }
    }
}
