/*
 * Builds the Entity Framework 6 fluent mapping that ties the IntuneDevice entity to its database
 * table: schema, table name, key, each column's name, type, length and nullability, and two
 * relationships. All the work happens in the constructors, which EF runs once while it builds the
 * model and before any query or save uses IntuneDevice. Each column's type is whatever GetDbType
 * returns for the matching Database.IntuneDevice entry, so column types are defined in one place
 * and read from there. Required and length rules set here drive both the column definitions and
 * EF's validation of entities on save.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain;
using PrineMex.Domain.Intune;
using Z.EntityFramework.Plus;

namespace PrineMex.DL.Mappings.Intune
{
    /// <summary>
    /// Derives from LsEntityTypeConfiguration, which supplies GetDbType and, through it, the fluent
    /// Property, HasKey and relationship methods. An instance must be added to the context's model
    /// configuration for these rules to take effect.
    /// </summary>
    public class IntuneDeviceMap : LsEntityTypeConfiguration<Domain.Intune.IntuneDevice>
    {
        /// <summary>
        /// The parameterless path asks ConfigClass.GetAssetConfigSchema for the schema and passes
        /// it to the other constructor. Every mapping built this way shares that schema, so a
        /// different schema for one table needs the string overload.
        /// </summary>
        public IntuneDeviceMap() : this(ConfigClass.GetAssetConfigSchema())
        {
        }

        /// <summary>
        /// Takes the schema explicitly, which lets callers map the same entity into another schema.
        /// All mapping steps live here, so both constructors produce the same columns and
        /// relationships.
        /// </summary>
        public IntuneDeviceMap(string schema)
        {
            // Table & Column Mappings
            ToTable("IntuneDevice", schema);
            // Id is the sole primary key. Any lookup by key, or attaching an entity, relies on it.
            HasKey(t => t.Id);

            // The property Id is stored in a column named IntuneDeviceId. Identity tells EF the
            // database assigns the value: EF leaves it out of INSERT statements and reads the
            // generated value back into the entity after SaveChanges. A value set in code before
            // insert is therefore not written.
            Property(t => t.Id).HasColumnName("IntuneDeviceId")
                .HasColumnType(GetDbType(Database.IntuneDevice.Id)).IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // IntuneContainerId is a required scalar column with no navigation property configured
            // here. Nothing in this mapping checks that the value refers to an existing row.
            Property(t => t.IntuneContainerId).HasColumnName("IntuneContainerId")
                .HasColumnType(GetDbType(Database.IntuneDevice.IntuneContainerId)).IsRequired();
            // AssetId is required and sits beside the required Asset navigation configured at the
            // end of this constructor. No HasForeignKey call links the two explicitly, so EF
            // conventions decide which column carries the relationship.
            Property(t => t.AssetId).HasColumnName("AssetId").
                                     HasColumnType(GetDbType(Database.IntuneDevice.AssetId)).IsRequired();
            // IntuneId is required and capped at 100 characters. With EF validation on, saving a
            // device whose IntuneId is null or longer than 100 fails before any SQL is sent.
            Property(t => t.IntuneId).HasColumnName("IntuneId")
                .HasColumnType(GetDbType(Database.IntuneDevice.IntuneId)).HasMaxLength(100).IsRequired();
            // The error-details column is required and up to 255 characters long, while the
            // session URL column further down is optional. A new device therefore needs a non-null
            // error-details value before it can be saved.
            Property(t => t.RemoteAssistanceSessionErrorDetails).HasColumnName("RemoteAssistanceSessionErrorDetails")
                .HasColumnType(GetDbType(Database.IntuneDevice.RemoteAssistanceSessionErrorDetails)).HasMaxLength(255).IsRequired();
            // IsOptional makes the column nullable, so the entity property has to be able to hold
            // null, for example bool? for this flag. The same applies to every optional date,
            // count and flag below.
            Property(t => t.IsEncrypted).HasColumnName("IsEncrypted")
                .HasColumnType(GetDbType(Database.IntuneDevice.IsEncrypted)).IsOptional();
            Property(t => t.UserPrincipalName).HasColumnName("UserPrincipalName")
                .HasColumnType(GetDbType(Database.IntuneDevice.UserPrincipalName)).HasMaxLength(255).IsOptional();
            Property(t => t.Model).HasColumnName("Model")
                .HasColumnType(GetDbType(Database.IntuneDevice.Model)).HasMaxLength(100).IsOptional();
            Property(t => t.Manufacturer).HasColumnName("Manufacturer")
                .HasColumnType(GetDbType(Database.IntuneDevice.Manufacturer)).HasMaxLength(100).IsOptional();
            Property(t => t.Imei).HasColumnName("Imei")
                .HasColumnType(GetDbType(Database.IntuneDevice.Imei)).HasMaxLength(20).IsOptional();
            // Date columns such as this one take no length. GetDbType decides the SQL type, and a
            // missing value is stored as NULL.
            Property(t => t.ComplianceGracePeriodExpirationDateTime).HasColumnName("ComplianceGracePeriodExpirationDateTime")
                .HasColumnType(GetDbType(Database.IntuneDevice.ComplianceGracePeriodExpirationDateTime)).IsOptional();
            Property(t => t.SerialNumber).HasColumnName("SerialNumber")
                .HasColumnType(GetDbType(Database.IntuneDevice.SerialNumber)).HasMaxLength(20).IsOptional();
            Property(t => t.PhoneNumber).HasColumnName("PhoneNumber")
                .HasColumnType(GetDbType(Database.IntuneDevice.PhoneNumber)).HasMaxLength(20).IsOptional();
            Property(t => t.AndroidSecurityPatchLevel).HasColumnName("AndroidSecurityPatchLevel")
                .HasColumnType(GetDbType(Database.IntuneDevice.AndroidSecurityPatchLevel)).HasMaxLength(20).IsOptional();
            Property(t => t.UserDisplayName).HasColumnName("UserDisplayName")
                .HasColumnType(GetDbType(Database.IntuneDevice.UserDisplayName)).HasMaxLength(100).IsOptional();
            Property(t => t.WiFiMacAddress).HasColumnName("WiFiMacAddress")
                .HasColumnType(GetDbType(Database.IntuneDevice.WiFiMacAddress)).HasMaxLength(20).IsOptional();
            Property(t => t.SubscriberCarrier).HasColumnName("SubscriberCarrier")
                .HasColumnType(GetDbType(Database.IntuneDevice.SubscriberCarrier)).HasMaxLength(50).IsOptional();
            Property(t => t.Meid).HasColumnName("Meid")
                .HasColumnType(GetDbType(Database.IntuneDevice.Meid)).HasMaxLength(20).IsOptional();
            // The storage byte counts are optional and have no length. Their numeric type comes
            // entirely from GetDbType for the matching entry.
            Property(t => t.TotalStorageSpaceInBytes).HasColumnName("TotalStorageSpaceInBytes")
                .HasColumnType(GetDbType(Database.IntuneDevice.TotalStorageSpaceInBytes)).IsOptional();
            Property(t => t.FreeStorageSpaceInBytes).HasColumnName("FreeStorageSpaceInBytes")
                .HasColumnType(GetDbType(Database.IntuneDevice.FreeStorageSpaceInBytes)).IsOptional();
            Property(t => t.ManagedDeviceName).HasColumnName("ManagedDeviceName")
                .HasColumnType(GetDbType(Database.IntuneDevice.ManagedDeviceName)).HasMaxLength(100).IsOptional();
            Property(t => t.PartnerReportedThreatState).HasColumnName("PartnerReportedThreatState")
                .HasColumnType(GetDbType(Database.IntuneDevice.PartnerReportedThreatState)).HasMaxLength(20).IsOptional();
            Property(t => t.RemoteAssistanceSessionUrl).HasColumnName("RemoteAssistanceSessionUrl")
                .HasColumnType(GetDbType(Database.IntuneDevice.RemoteAssistanceSessionUrl)).HasMaxLength(50).IsOptional();
            Property(t => t.ExchangeAccessState).HasColumnName("ExchangeAccessState")
                .HasColumnType(GetDbType(Database.IntuneDevice.ExchangeAccessState)).HasMaxLength(50).IsOptional();
            Property(t => t.ExchangeAccessStateReason).HasColumnName("ExchangeAccessStateReason")
                .HasColumnType(GetDbType(Database.IntuneDevice.ExchangeAccessStateReason)).HasMaxLength(50).IsOptional();
            Property(t => t.ExchangeLastSuccessfulSyncDateTime).HasColumnName("ExchangeLastSuccessfulSyncDateTime")
                .HasColumnType(GetDbType(Database.IntuneDevice.ExchangeLastSuccessfulSyncDateTime)).IsOptional();
            Property(t => t.UserId).HasColumnName("UserId")
                .HasColumnType(GetDbType(Database.IntuneDevice.UserId)).HasMaxLength(50).IsOptional();
            Property(t => t.DeviceName).HasColumnName("DeviceName")
                .HasColumnType(GetDbType(Database.IntuneDevice.DeviceName)).HasMaxLength(255).IsOptional();
            Property(t => t.ManagedDeviceOwnerType).HasColumnName("ManagedDeviceOwnerType")
                .HasColumnType(GetDbType(Database.IntuneDevice.ManagedDeviceOwnerType)).HasMaxLength(20).IsOptional();
            Property(t => t.EnrolledDateTime).HasColumnName("EnrolledDateTime")
                .HasColumnType(GetDbType(Database.IntuneDevice.EnrolledDateTime)).IsOptional();
            Property(t => t.LastSyncDateTime).HasColumnName("LastSyncDateTime")
                .HasColumnType(GetDbType(Database.IntuneDevice.LastSyncDateTime)).IsOptional();
            Property(t => t.OperatingSystem).HasColumnName("OperatingSystem")
                .HasColumnType(GetDbType(Database.IntuneDevice.OperatingSystem)).HasMaxLength(50).IsOptional();
            Property(t => t.ComplianceState).HasColumnName("ComplianceState")
                .HasColumnType(GetDbType(Database.IntuneDevice.ComplianceState)).HasMaxLength(20).IsOptional();
            // JailBroken is configured with HasMaxLength. EF6 offers that method only for string
            // and binary properties, so this flag is stored as text of up to 50 characters rather
            // than as a boolean.
            Property(t => t.JailBroken).HasColumnName("JailBroken")
                .HasColumnType(GetDbType(Database.IntuneDevice.JailBroken)).HasMaxLength(50).IsOptional();
            Property(t => t.ManagementAgent).HasColumnName("ManagementAgent")
                .HasColumnType(GetDbType(Database.IntuneDevice.ManagementAgent)).HasMaxLength(50).IsOptional();
            Property(t => t.OsVersion).HasColumnName("OsVersion")
                .HasColumnType(GetDbType(Database.IntuneDevice.OsVersion)).HasMaxLength(50).IsOptional();
            Property(t => t.EasDeviceId).HasColumnName("EasDeviceId")
                .HasColumnType(GetDbType(Database.IntuneDevice.EasDeviceId)).HasMaxLength(50).IsOptional();
            Property(t => t.EasActivationDateTime).HasColumnName("EasActivationDateTime")
                .HasColumnType(GetDbType(Database.IntuneDevice.EasActivationDateTime)).IsOptional();
            Property(t => t.IsAzureADRegistered).HasColumnName("IsAzureADRegistered")
                .HasColumnType(GetDbType(Database.IntuneDevice.IsAzureADRegistered)).IsOptional();
            Property(t => t.DeviceEnrollmentType).HasColumnName("DeviceEnrollmentType")
                .HasColumnType(GetDbType(Database.IntuneDevice.DeviceEnrollmentType)).HasMaxLength(50).IsOptional();
            // Like the other optional strings, this value may be null. If present, it must fit in
            // 50 characters or validation rejects the save.
            Property(t => t.ActivationLockBypassCode).HasColumnName("ActivationLockBypassCode")
                .HasColumnType(GetDbType(Database.IntuneDevice.ActivationLockBypassCode)).HasMaxLength(50).IsOptional();
            Property(t => t.EmailAddress).HasColumnName("EmailAddress")
                .HasColumnType(GetDbType(Database.IntuneDevice.EmailAddress)).HasMaxLength(100).IsOptional();
            Property(t => t.AzureADDeviceId).HasColumnName("AzureADDeviceId")
                .HasColumnType(GetDbType(Database.IntuneDevice.AzureADDeviceId)).HasMaxLength(50).IsOptional();
            Property(t => t.DeviceRegistrationState).HasColumnName("DeviceRegistrationState")
                .HasColumnType(GetDbType(Database.IntuneDevice.DeviceRegistrationState)).HasMaxLength(50).IsOptional();
            Property(t => t.IsSupervised).HasColumnName("IsSupervised")
                .HasColumnType(GetDbType(Database.IntuneDevice.IsSupervised)).IsOptional();
            Property(t => t.IsEasActivated).HasColumnName("IsEasActivated")
                .HasColumnType(GetDbType(Database.IntuneDevice.IsEasActivated)).IsOptional();
            Property(t => t.HasFeatureInventory).HasColumnName("HasFeatureInventory")
                .HasColumnType(GetDbType(Database.IntuneDevice.HasFeatureInventory)).IsOptional();
            Property(t => t.HasFeatureModernApps).HasColumnName("HasFeatureModernApps")
                .HasColumnType(GetDbType(Database.IntuneDevice.HasFeatureModernApps)).IsOptional();
            Property(t => t.HasFeatureResourceAccess).HasColumnName("HasFeatureResourceAccess")
                .HasColumnType(GetDbType(Database.IntuneDevice.HasFeatureResourceAccess)).IsOptional();
            Property(t => t.HasFeatureDeviceConfiguration).HasColumnName("HasFeatureDeviceConfiguration")
                .HasColumnType(GetDbType(Database.IntuneDevice.HasFeatureDeviceConfiguration)).IsOptional();
            Property(t => t.HasFeatureCompliancePolicy).HasColumnName("HasFeatureCompliancePolicy")
                .HasColumnType(GetDbType(Database.IntuneDevice.HasFeatureCompliancePolicy)).IsOptional();
            Property(t => t.HasFeatureWindowsUpdateForBusiness).HasColumnName("HasFeatureWindowsUpdateForBusiness")
                .HasColumnType(GetDbType(Database.IntuneDevice.HasFeatureWindowsUpdateForBusiness)).IsOptional();
            // From here on, most health attestation and boot-state columns are required strings of
            // up to 50 characters. Any code that creates or updates an IntuneDevice must fill
            // every one of them with a non-null value, or SaveChanges fails validation. The few
            // optional columns among them are dates and counts.
            Property(t => t.HealthStatusMismatchInfo).HasColumnName("HealthStatusMismatchInfo")
                .HasColumnType(GetDbType(Database.IntuneDevice.HealthStatusMismatchInfo)).HasMaxLength(50).IsRequired();
            Property(t => t.OperatingSystemKernelDebugging).HasColumnName("OperatingSystemKernelDebugging")
                .HasColumnType(GetDbType(Database.IntuneDevice.OperatingSystemKernelDebugging)).HasMaxLength(50)
                .IsRequired();
            Property(t => t.CodeIntegrity).HasColumnName("CodeIntegrity")
                .HasColumnType(GetDbType(Database.IntuneDevice.CodeIntegrity)).HasMaxLength(50)
                .IsRequired();
            Property(t => t.TestSigning).HasColumnName("TestSigning")
                .HasColumnType(GetDbType(Database.IntuneDevice.TestSigning)).HasMaxLength(50)
                .IsRequired();
            Property(t => t.SafeMode).HasColumnName("SafeMode")
                .HasColumnType(GetDbType(Database.IntuneDevice.SafeMode)).HasMaxLength(50)
                .IsRequired();
            // The property and column are spelled WindowsPE, while the type lookup uses the
            // Database.IntuneDevice.WindowsPe entry. Renaming either one has to keep this pairing
            // intact.
            Property(t => t.WindowsPE).HasColumnName("WindowsPE")
                .HasColumnType(GetDbType(Database.IntuneDevice.WindowsPe)).HasMaxLength(50)
                .IsRequired();
            Property(t => t.EarlyLaunchAntiMalwareDriverProtection).HasColumnName("EarlyLaunchAntiMalwareDriverProtection")
                .HasColumnType(GetDbType(Database.IntuneDevice.EarlyLaunchAntiMalwareDriverProtection)).HasMaxLength(50)                
                .IsRequired();
            Property(t => t.VirtualSecureMode).HasColumnName("VirtualSecureMode")
                .HasColumnType(GetDbType(Database.IntuneDevice.VirtualSecureMode)).HasMaxLength(50)                
                .IsRequired();
            Property(t => t.PcrHashAlgorithm).HasColumnName("PcrHashAlgorithm")
                .HasColumnType(GetDbType(Database.IntuneDevice.PcrHashAlgorithm)).HasMaxLength(50)
                .IsRequired();
            Property(t => t.BootAppSecurityVersion).HasColumnName("BootAppSecurityVersion")
                .HasColumnType(GetDbType(Database.IntuneDevice.BootAppSecurityVersion)).HasMaxLength(50)
                .IsRequired();
            Property(t => t.BootManagerSecurityVersion).HasColumnName("BootManagerSecurityVersion")
                .HasColumnType(GetDbType(Database.IntuneDevice.BootManagerSecurityVersion)).HasMaxLength(50)                
                .IsRequired();
            Property(t => t.TpmVersion).HasColumnName("TpmVersion")
                .HasColumnType(GetDbType(Database.IntuneDevice.TpmVersion)).HasMaxLength(50)                
                .IsRequired();
            Property(t => t.Pcr0).HasColumnName("Pcr0")
                .HasColumnType(GetDbType(Database.IntuneDevice.Pcr0)).HasMaxLength(50)
                .IsRequired();
            Property(t => t.SecureBootConfigurationPolicyFingerPrint).HasColumnName("SecureBootConfigurationPolicyFingerPrint")
                .HasColumnType(GetDbType(Database.IntuneDevice.SecureBootConfigurationPolicyFingerPrint)).HasMaxLength(50)                
                .IsRequired();
            Property(t => t.CodeIntegrityPolicy).HasColumnName("CodeIntegrityPolicy")
                .HasColumnType(GetDbType(Database.IntuneDevice.CodeIntegrityPolicy)).HasMaxLength(50)                
                .IsRequired();
            Property(t => t.BootRevisionListInfo).HasColumnName("BootRevisionListInfo")
                .HasColumnType(GetDbType(Database.IntuneDevice.BootRevisionListInfo)).HasMaxLength(50)                
                .IsRequired();
            Property(t => t.OperatingSystemRevListInfo).HasColumnName("OperatingSystemRevListInfo")
                .HasColumnType(GetDbType(Database.IntuneDevice.OperatingSystemRevListInfo)).HasMaxLength(50)                
                .IsRequired();
            // LastUpdateDateTime uses HasMaxLength, which EF6 provides only for string and binary
            // properties. It is therefore stored as required text of up to 50 characters, not as a
            // date like EnrolledDateTime or IssuedDateTime, which carry no length.
            Property(t => t.LastUpdateDateTime).HasColumnName("LastUpdateDateTime")
                .HasColumnType(GetDbType(Database.IntuneDevice.LastUpdateDateTime)).HasMaxLength(50)                
                .IsRequired();
            Property(t => t.ContentNamespaceUrl).HasColumnName("ContentNamespaceUrl")
                .HasColumnType(GetDbType(Database.IntuneDevice.ContentNamespaceUrl)).HasMaxLength(50)
                .IsRequired();
            Property(t => t.DeviceHealthAttestationStatus).HasColumnName("DeviceHealthAttestationStatus")
                .HasColumnType(GetDbType(Database.IntuneDevice.DeviceHealthAttestationStatus)).HasMaxLength(50)                
                .IsRequired();
            Property(t => t.ContentVersion).HasColumnName("ContentVersion")
                .HasColumnType(GetDbType(Database.IntuneDevice.ContentVersion)).HasMaxLength(50)                
                .IsRequired();
            // IssuedDateTime is the one optional column in the middle of the required attestation
            // strings. A device with no issue time saves with NULL here.
            Property(t => t.IssuedDateTime).HasColumnName("IssuedDateTime")
                .HasColumnType(GetDbType(Database.IntuneDevice.IssuedDateTime)).IsOptional();
            Property(t => t.AttestationIdentityKey).HasColumnName("AttestationIdentityKey")
                .HasColumnType(GetDbType(Database.IntuneDevice.AttestationIdentityKey)).HasMaxLength(50)                
                .IsRequired();
            Property(t => t.HealthAttestationSupportedStatus).HasColumnName("HealthAttestationSupportedStatus")
                .HasColumnType(GetDbType(Database.IntuneDevice.HealthAttestationSupportedStatus)).HasMaxLength(50)                
                .IsRequired();
            // The reset and restart counts are optional numbers. A null count means no value was
            // recorded, which is different from a count of zero.
            Property(t => t.ResetCount).HasColumnName("ResetCount")
                .HasColumnType(GetDbType(Database.IntuneDevice.ResetCount)).IsOptional();
            Property(t => t.RestartCount).HasColumnName("RestartCount")
                .HasColumnType(GetDbType(Database.IntuneDevice.RestartCount)).IsOptional();
            Property(t => t.DataExcutionPolicy).HasColumnName("DataExcutionPolicy")
                .HasColumnType(GetDbType(Database.IntuneDevice.DataExcutionPolicy)).HasMaxLength(50)
                .IsRequired();
            Property(t => t.BitLockerStatus).HasColumnName("BitLockerStatus")
                .HasColumnType(GetDbType(Database.IntuneDevice.BitLockerStatus)).HasMaxLength(50)
                .IsRequired();
            Property(t => t.BootManagerVersion).HasColumnName("BootManagerVersion")
                .HasColumnType(GetDbType(Database.IntuneDevice.BootManagerVersion)).HasMaxLength(50)
                .IsRequired();
            Property(t => t.CodeIntegrityCheckVersion).HasColumnName("CodeIntegrityCheckVersion")
                .HasColumnType(GetDbType(Database.IntuneDevice.CodeIntegrityCheckVersion)).HasMaxLength(50)
                .IsRequired();
            Property(t => t.SecureBoot).HasColumnName("SecureBoot")
                .HasColumnType(GetDbType(Database.IntuneDevice.SecureBoot)).HasMaxLength(50)
                .IsRequired();
            Property(t => t.BootDebugging).HasColumnName("BootDebugging")
                .HasColumnType(GetDbType(Database.IntuneDevice.BootDebugging)).HasMaxLength(50)
                .IsRequired();
            // DeviceCategoryId is configured with a string length, so it holds text up to 50
            // characters and is not a numeric key. It is also required, so a device needs a
            // non-null category id, display name and description to be saved.
            Property(t => t.DeviceCategoryId).HasColumnName("DeviceCategoryId")
                .HasColumnType(GetDbType(Database.IntuneDevice.DeviceCategoryId)).HasMaxLength(50)
                .IsRequired();
            Property(t => t.DeviceCategoryDisplayName).HasColumnName("DeviceCategoryDisplayName")
                .HasColumnType(GetDbType(Database.IntuneDevice.DeviceCategoryDisplayName)).HasMaxLength(50)
                .IsRequired();
            Property(t => t.DeviceCategoryDescription).HasColumnName("DeviceCategoryDescription")
                .HasColumnType(GetDbType(Database.IntuneDevice.DeviceCategoryDescription)).HasMaxLength(50)
                .IsRequired();

            // This sets up a required many-to-one link from the device to an Asset, where the
            // device cannot exist in the model without its Asset. No WithMany or WithOptional call
            // follows, so the inverse side and the foreign key come from EF conventions. EF6
            // conventions may also turn on cascade delete for a required relationship like this
            // one.
            HasRequired<Asset>(s => s.Asset);

            // A device can own many DeviceActionResult rows through the DeviceActionResults
            // collection. With no WithRequired or WithOptional call, EF conventions choose the
            // foreign key on DeviceActionResult and decide whether it can be null.
            HasMany<DeviceActionResult>(s => s.DeviceActionResults);
        }
    }
}
