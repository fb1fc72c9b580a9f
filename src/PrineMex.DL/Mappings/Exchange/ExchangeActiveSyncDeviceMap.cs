/*
 * Maps the ExchangeActiveSyncDevice entity onto the ScanexchangeDevice table through the fluent
 * configuration inherited from LsEntityTypeConfiguration. All mapping happens in the schema-taking
 * constructor, so every rule exists as soon as an instance is built. The parameterless constructor
 * chains into it with the "dbo" schema. Each property is tied to an explicitly named column, and
 * its store type comes from GetDbType with a type name such as "Int", "NVarChar", "DateTime" or
 * "UniqueIdentifier".
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.Exchange;

namespace PrineMex.DL.Mappings.Exchange
{
    /// <summary>
    /// The generic argument fixes the entity type, so each lambda below selects a member of
    /// ExchangeActiveSyncDevice.
    /// </summary>
    public class ExchangeActiveSyncDeviceMap :LsEntityTypeConfiguration<ExchangeActiveSyncDevice>
    {
        /// <summary>
        /// Delegates to the schema overload, so the default mapping and a custom-schema mapping
        /// produce identical columns and differ only in schema.
        /// </summary>
        public ExchangeActiveSyncDeviceMap():this("dbo")
        {
        }
        
        /// <summary>
        /// The schema passed in is used only for the table name, so a second instance with another
        /// schema maps the same columns to a different table.
        /// </summary>
        public ExchangeActiveSyncDeviceMap(string schema)
        {
            // The table name differs in case and wording from the entity name, so it must stay
            // spelled exactly as here to match the existing database object.
            this.ToTable("ScanexchangeDevice", schema);
            // Id is the only key, so two rows with the same Id are treated as the same entity.
            this.HasKey(x => x.Id); 

            // With the Identity option, the database assigns the key on insert and Entity
            // Framework reads it back after saving, so a value set on a new entity is not what
            // gets stored.
            this.Property(x => x.Id)
           .HasColumnName("iScanExchangeDeviceID")
               .HasColumnType(GetDbType("Int"))
           .IsRequired()
           .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

// ServerId is the only required column besides the key, so an insert fails if the database holds
// no value for it.
this.Property(x => x.ServerId)
           .HasColumnName("iExchangeServerID")
               .HasColumnType(GetDbType("Int"))
           .IsRequired();

// The optional string columns accept null, and HasMaxLength sets the longest value the column
// holds, here 150 characters.
this.Property(x => x.ClientType)
           .HasColumnName("sClientType")
               .HasColumnType(GetDbType("NVarChar"))
           .IsOptional()
                .HasMaxLength(150);

this.Property(x => x.DeviceAccessControlRule)
           .HasColumnName("sDeviceAccessControlRule")
               .HasColumnType(GetDbType("NVarChar"))
           .IsOptional()
                .HasMaxLength(150);

this.Property(x => x.DeviceAccessState)
           .HasColumnName("sDeviceAccessState")
               .HasColumnType(GetDbType("NVarChar"))
           .IsOptional()
                .HasMaxLength(150);

// The reason and name-like columns use 256 characters instead of 150, so limits differ column by
// column and must be checked one at a time.
this.Property(x => x.DeviceAccessStateReason)
           .HasColumnName("sDeviceAccessStateReason")
               .HasColumnType(GetDbType("NVarChar"))
           .IsOptional()
                .HasMaxLength(256);

this.Property(x => x.DeviceActiveSyncVersion)
           .HasColumnName("sDeviceActiveSyncVersion")
               .HasColumnType(GetDbType("NVarChar"))
           .IsOptional()
                .HasMaxLength(150);

this.Property(x => x.DeviceFriendlyName)
           .HasColumnName("sDeviceFriendlyName")
               .HasColumnType(GetDbType("NVarChar"))
           .IsOptional()
                .HasMaxLength(256);

this.Property(x => x.Name)
           .HasColumnName("sName")
               .HasColumnType(GetDbType("NVarChar"))
           .IsOptional()
                .HasMaxLength(256);

// DeviceId is a plain optional string capped at 100 characters and is separate from the numeric
// key Id.
this.Property(x => x.DeviceId)
           .HasColumnName("sDeviceId")
               .HasColumnType(GetDbType("NVarChar"))
           .IsOptional()
                .HasMaxLength(100);

this.Property(x => x.DeviceModel)
           .HasColumnName("sDeviceModel")
               .HasColumnType(GetDbType("NVarChar"))
           .IsOptional()
                .HasMaxLength(256);

this.Property(x => x.DeviceOs)
           .HasColumnName("sDeviceOS")
               .HasColumnType(GetDbType("NVarChar"))
           .IsOptional()
                .HasMaxLength(256);

this.Property(x => x.DevicePolicyApplicationStatus)
           .HasColumnName("sDevicePolicyApplicationStatus")
               .HasColumnType(GetDbType("NVarChar"))
           .IsOptional()
                .HasMaxLength(150);

this.Property(x => x.DeviceType)
           .HasColumnName("sDeviceType")
               .HasColumnType(GetDbType("NVarChar"))
           .IsOptional()
                .HasMaxLength(256);

// At 500 characters the user agent is the widest string column in this mapping.
this.Property(x => x.DeviceUserAgent)
           .HasColumnName("sDeviceUserAgent")
               .HasColumnType(GetDbType("NVarChar"))
           .IsOptional()
                .HasMaxLength(500);

// The column prefix is kept as stored in the table, while the store type is DateTime; the names
// must match the database even where the prefix and type differ.
this.Property(x => x.DeviceWipeRequestTime)
           .HasColumnName("sDeviceWipeRequestTime")
               .HasColumnType(GetDbType("DateTime"))
           .IsOptional();

this.Property(x => x.DeviceWipeSentTime)
           .HasColumnName("sDeviceWipeSentTime")
               .HasColumnType(GetDbType("DateTime"))
           .IsOptional();

this.Property(x => x.DeviceWipeAckTime)
           .HasColumnName("sDeviceWipeAckTime")
               .HasColumnType(GetDbType("DateTime"))
           .IsOptional();

this.Property(x => x.FirstSyncTime)
           .HasColumnName("sFirstSyncTime")
               .HasColumnType(GetDbType("DateTime"))
           .IsOptional();

// Guid is stored as a unique identifier but is optional and plays no part in the key.
this.Property(x => x.Guid)
           .HasColumnName("sGuid")
               .HasColumnType(GetDbType("UniqueIdentifier"))
           .IsOptional();

this.Property(x => x.Identity)
           .HasColumnName("sIdentity")
               .HasColumnType(GetDbType("NVarChar"))
           .IsOptional()
                .HasMaxLength(256);

this.Property(x => x.LastPolicyUpdateTime)
           .HasColumnName("sLastPolicyUpdateTime")
               .HasColumnType(GetDbType("DateTime"))
           .IsOptional();

this.Property(x => x.LastSyncAttemptTime)
           .HasColumnName("sLastSyncAttemptTime")
               .HasColumnType(GetDbType("DateTime"))
           .IsOptional();

this.Property(x => x.LastSuccessSync)
           .HasColumnName("sLastSuccessSync")
               .HasColumnType(GetDbType("DateTime"))
           .IsOptional();

this.Property(x => x.LastDeviceWipeRequestor)
           .HasColumnName("sLastDeviceWipeRequestor")
               .HasColumnType(GetDbType("NVarChar"))
           .IsOptional()
                .HasMaxLength(256);

this.Property(x => x.Mailbox)
           .HasColumnName("sMailbox")
               .HasColumnType(GetDbType("NVarChar"))
           .IsOptional()
                .HasMaxLength(256);

// At 20 characters this is the narrowest string column, so longer values do not fit.
this.Property(x => x.DeviceImei)
           .HasColumnName("sDeviceIMEI")
               .HasColumnType(GetDbType("NVarChar"))
           .IsOptional()
                .HasMaxLength(20);

this.Property(x => x.DeviceOSLanguage)
           .HasColumnName("sDeviceOSLanguage")
               .HasColumnType(GetDbType("NVarChar"))
           .IsOptional()
                .HasMaxLength(50);

this.Property(x => x.DevicePhoneNumber)
           .HasColumnName("sDevicePhoneNumber")
               .HasColumnType(GetDbType("NVarChar"))
           .IsOptional()
                .HasMaxLength(50);

this.Property(x => x.DeviceMobileOperator)
           .HasColumnName("sDeviceMobileOperator")
               .HasColumnType(GetDbType("NVarChar"))
           .IsOptional()
                .HasMaxLength(100);

// The only optional integer column; null stays distinct from zero folders synced.
this.Property(x => x.NumberOfFoldersSynced)
           .HasColumnName("iNumberOfFoldersSynced")
               .HasColumnType(GetDbType("Int"))
           .IsOptional();
        }
    }
}
