/*
 * Configures how Entity Framework 6 stores device records from an external device-management
 * source in a single table, mapping each entity property to a column with its own name, store
 * type, nullability and, for strings, a maximum length. Each column name and store type comes from
 * an ANF call, and the type string is passed through GetDbType from the base configuration class
 * before it reaches the model. After the scalar columns, the constructor declares a required link
 * to an asset, a one-to-many link to application rows keyed by AirWatchDeviceId, and excludes two
 * properties from persistence. All of this runs once per construction, when the context builds its
 * model.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain;
using PrineMex.Domain.AirWatch;

namespace PrineMex.DL.Mappings.AirWatch
{
    /// <summary>
    /// Only the constructors are defined here; GetDbType and the rest of the configuration surface
    /// come from LsEntityTypeConfiguration.
    /// </summary>
    public class AirWatchDeviceMapping : LsEntityTypeConfiguration<AirWatchDevice>
    {
        /// <summary>
        /// Chains to the schema overload with "dbo", so both constructors run the same mapping and
        /// differ only in the schema passed to ToTable.
        /// </summary>
        public AirWatchDeviceMapping()
            : this("dbo")
        {

        }

        /// <summary>
        /// The schema argument is used only for the table mapping; every column and relationship
        /// setting below is independent of it.
        /// </summary>
        public AirWatchDeviceMapping(string schema)
        {
            // The table name comes from an ANF call and is paired with the caller's schema, so the
            // same entity can be placed in another schema without changing any column mapping.
            ToTable(ANF.STR961413("dLkphldPcDerru"), schema);
            // The anonymous type holds a single member, so the key is just Id rather than a
            // composite key.
            this.HasKey(x => new { x.Id });
            // Identity means the database assigns Id on insert, so a value set on a new entity
            // before saving is not what ends up stored.
            this.Property(x => x.Id)
                .HasColumnName(ANF.STR963374("dLkphlHX"))
                .IsRequired()
                .HasColumnType(GetDbType(ANF.STR962544("DBQIBIRBLA"))).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity); 
            // This required column holds AirWatchOrganizationGroupId; the similarly named
            // OrganizationGroupId is excluded from mapping at the end of the constructor, so only
            // this one is persisted.
            this.Property(x => x.AirWatchOrganizationGroupId)
                .HasColumnName(ANF.STR963483("dRRphpCldXB"))
                .IsRequired()
                .HasColumnType(GetDbType(ANF.STR962544("DBQIBIRBLA")));
            this.Property(x => x.DeviceId)
                .HasColumnName(ANF.STR963486("dTopNY"))
                .IsRequired()
                .HasColumnType(GetDbType(ANF.STR962544("DBQIBIRBLA")));
            // Unlike the required id columns above, AirWatchUserId is optional, so a device row
            // can exist with a null user id; UserId itself is excluded from mapping further down.
            this.Property(x => x.AirWatchUserId)
                .HasColumnName(ANF.STR961849("dLkpFX"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR962544("DBQIBIRBLA")));
            // AssetId is required and uses the same store-type call as the other integer-like ids,
            // which matches the required Asset relationship declared near the end.
            this.Property(x => x.AssetId)
                .HasColumnName(ANF.STR963443("dDlUsrkph"))
                .IsRequired()
                .HasColumnType(GetDbType(ANF.STR962544("DBQIBIRBLA")));
            // String columns use two length limits: 50 here and for EasId and MacAddress, 20 for
            // BatteryLevel, and 200 for the remaining text columns.
            this.Property(x => x.Udid)
                .HasColumnName(ANF.STR961834("dLkphJMOMZ"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963013("DCSMAARROAW"))).HasMaxLength(50); 
            this.Property(x => x.SerialNumber)
                .HasColumnName(ANF.STR962927("dLkphKWXWY"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963013("DCSMAARROAW"))).HasMaxLength(200); 
            this.Property(x => x.Imei)
                .HasColumnName(ANF.STR962920("dLkphCkE"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963013("DCSMAARROAW"))).HasMaxLength(200); 
            // AssetNumber and Uuid are the only required string columns; every other string column
            // is declared nullable.
            this.Property(x => x.AssetNumber)
                .HasColumnName(ANF.STR962934("dMnVrpHO"))
                .IsRequired()
                .HasColumnType(GetDbType(ANF.STR963013("DCSMAARROAW"))).HasMaxLength(200); 
            this.Property(x => x.EasId)
                .HasColumnName(ANF.STR963180("dLnjpYlcpBDU"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963013("DCSMAARROAW"))).HasMaxLength(50); 
            this.Property(x => x.DeviceFriendlyName)
                .HasColumnName(ANF.STR963806("dLkphYNOAViP"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963013("DCSMAARROAW"))).HasMaxLength(200); 
            // Uuid is required while Udid above is optional, so a row can be written without a
            // Udid but not without a Uuid.
            this.Property(x => x.Uuid)
                .HasColumnName(ANF.STR963140("dRspl"))
                .IsRequired()
                .HasColumnType(GetDbType(ANF.STR963013("DCSMAARROAW"))).HasMaxLength(200); 
            this.Property(x => x.LocationGroupName)
                .HasColumnName(ANF.STR962576("dMncqHI"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963013("DCSMAARROAW"))).HasMaxLength(200); 
            this.Property(x => x.UserName)
                .HasColumnName(ANF.STR962557("dOcVScloLZH"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963013("DCSMAARROAW"))).HasMaxLength(200); 
            this.Property(x => x.UserEmailAddress)
                .HasColumnName(ANF.STR962536("dOcVScloLZHJLlcjXHKU"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963013("DCSMAARROAW"))).HasMaxLength(200); 
            this.Property(x => x.Ownership)
                .HasColumnName(ANF.STR962377("dSocY"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963013("DCSMAARROAW"))).HasMaxLength(200); 
            this.Property(x => x.Platform)
                .HasColumnName(ANF.STR962389("dOesc"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963013("DCSMAARROAW"))).HasMaxLength(200); 
            this.Property(x => x.Model)
                .HasColumnName(ANF.STR962482("dNrpqY"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963013("DCSMAARROAW"))).HasMaxLength(200); 
            this.Property(x => x.OsVersion)
                .HasColumnName(ANF.STR962455("dMsVtWLZDG"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963013("DCSMAARROAW"))).HasMaxLength(200); 
            this.Property(x => x.PhoneNumber)
                .HasColumnName(ANF.STR962501("dSydxH"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963013("DCSMAARROAW"))).HasMaxLength(200); 
            // LastSeen, LastEnrolledOn, LastComplianceCheckOn and LastCompromisedCheckOn share one
            // store type and are all nullable; only LastChanged further down is required.
            this.Property(x => x.LastSeen)
                .HasColumnName(ANF.STR962499("dJzMW"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963177("DGnDsSSJ"))); 
            this.Property(x => x.EnrollmentStatus)
                .HasColumnName(ANF.STR961823("dNYmTkTE"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963013("DCSMAARROAW"))).HasMaxLength(200); 
            this.Property(x => x.ComplianceStatus)
                .HasColumnName(ANF.STR962843("dKZJkUakY"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963013("DCSMAARROAW"))).HasMaxLength(200); 
            // CompromisedStatus uses the same store-type call as the Is... flag columns rather
            // than the string type used for EnrollmentStatus and ComplianceStatus.
            this.Property(x => x.CompromisedStatus)
                .HasColumnName(ANF.STR962858("dBkV"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963706("EOQNQ"))); 
            this.Property(x => x.LastEnrolledOn)
                .HasColumnName(ANF.STR962858("dBkVBBAJCZ"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963177("DGnDsSSJ"))); 
            this.Property(x => x.LastComplianceCheckOn)
                .HasColumnName(ANF.STR963389("dQNhmTBIXBLAk"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963177("DGnDsSSJ"))); 
            this.Property(x => x.LastCompromisedCheckOn)
                .HasColumnName(ANF.STR963392("dQNhzVZFYWPIsJtdY"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963177("DGnDsSSJ"))); 
            this.Property(x => x.IsSupervised)
                .HasColumnName(ANF.STR962514("dXioCskEc"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963706("EOQNQ"))); 
            this.Property(x => x.SimMcc)
                .HasColumnName(ANF.STR962497("dYolmB"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR962544("DBQIBIRBLA"))); 
            this.Property(x => x.CurrentMcc)
                .HasColumnName(ANF.STR962573("dSnptlYU"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR962544("DBQIBIRBLA"))); 
            this.Property(x => x.VirtualMemory)
                .HasColumnName(ANF.STR962529("dUafYbliQ"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR962544("DBQIBIRBLA"))); 
            this.Property(x => x.IsDeviceDndEnabled)
                .HasColumnName(ANF.STR962543("dWmdiERvSm"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963706("EOQNQ"))); 
            this.Property(x => x.IsDeviceLocatorEnabled)
                .HasColumnName(ANF.STR961861("dWmdqPZjLik"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963706("EOQNQ"))); 
            this.Property(x => x.IsCloudBackupEnabled)
                .HasColumnName(ANF.STR961937("dRdiSBrONncxYQqufLV"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963706("EOQNQ"))); 
            this.Property(x => x.IsActivationLockEnabled)
                .HasColumnName(ANF.STR962182("dBqXhuBztkY"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963706("EOQNQ"))); 
            this.Property(x => x.IsNetworkTethered)
                .HasColumnName(ANF.STR962383("dYBlX"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963706("EOQNQ"))); 
            // BatteryLevel is kept as text with a length of 20 rather than a numeric type, so any
            // value written here must fit within 20 characters.
            this.Property(x => x.BatteryLevel)
                .HasColumnName(ANF.STR961847("dOYIqJ"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963013("DCSMAARROAW"))).HasMaxLength(20); 
            this.Property(x => x.MacAddress)
                .HasColumnName(ANF.STR962611("dLlVYfRnZQR"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963013("DCSMAARROAW"))).HasMaxLength(50); 
            this.Property(x => x.IsRoaming)
                .HasColumnName(ANF.STR963456("dUOLG"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963706("EOQNQ"))); 
            this.Property(x => x.SystemIntegrityProtectionEnabled)
                .HasColumnName(ANF.STR968962("dFJxltBCeUxONHQbKMM"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR963706("EOQNQ"))); 
            this.Property(x => x.ProcessorArchitecture)
                .HasColumnName(ANF.STR968988("dZlJCtbXVfQqTIiggGyu"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR962544("DBQIBIRBLA"))); 
            this.Property(x => x.TotalPhysicalMemory)
                .HasColumnName(ANF.STR968987("dEPLKUjYycTELHHSfiw"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR962544("DBQIBIRBLA"))); 
            this.Property(x => x.AvailablePhysicalMemory)
                .HasColumnName(ANF.STR960745("dTbBmrSPAwQpRMUnEwA"))
                .IsOptional()
                .HasColumnType(GetDbType(ANF.STR962544("DBQIBIRBLA"))); 
            // LastChanged is the only required date column, so every insert and update must supply
            // a value for it.
            this.Property(x => x.LastChanged)
                .HasColumnName(ANF.STR961828("dLkltvVHFy"))
                .IsRequired()
                .HasColumnType(GetDbType(ANF.STR963177("DGnDsSSJ"))); 
            // The navigation is required, so each device must reference an asset; no foreign key
            // is named here, so how it pairs with AssetId is left to Entity Framework's
            // conventions.
            this.HasRequired(x => x.Asset);
            // WithRequired without a navigation means each application row must belong to a device
            // but has no property pointing back; AirWatchDeviceId on the application holds the
            // link.
            this.HasMany(x => x.AirWatchApplications).WithRequired().HasForeignKey(x => x.AirWatchDeviceId); 
            // Ignored properties get no column, so values set on OrganizationGroupId or UserId are
            // not saved or loaded by this context.
            this.Ignore(x => x.OrganizationGroupId);
            this.Ignore(x => x.UserId);
        }

    }

}
