/*
 * Describes how SccmAsset objects map onto a database table using the Entity Framework fluent
 * configuration API. All the mapping happens in the schema constructor: it sets the table and
 * schema, the key, and each column's name, required or optional flag, column type and maximum
 * length. It then links each asset to its SccmSite and, optionally, to an Asset. The parameterless
 * constructor runs the same configuration with a fixed schema argument.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.Sccm;

namespace PrineMex.DL.Mappings.Sccm
{
    public class SccmAssetMap : LsEntityTypeConfiguration<SccmAsset>
    {
        /// <summary>
        /// Chains to the schema constructor, so both constructors produce the same mapping and
        /// differ only in the schema passed to ToTable.
        /// </summary>
        public SccmAssetMap() : this(q.yx(544606364))
        {
        }


        public SccmAssetMap(string schema)
        {
            // The schema argument is passed straight to ToTable, so one mapping class can target
            // the same table layout in a different schema.
            ToTable(q.yx(544638178), schema);
            HasKey(q => q.Id);
            // The Identity option makes the database generate Id on insert, so an Id set on a new
            // entity before saving is not what gets stored.
            Property(q => q.Id).HasColumnName(q.yx(544638199)).IsRequired().HasColumnType(GetDbType(q.yx(544635132))).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // SccmSiteId is required because it is the foreign key for the required SccmSite
            // relationship declared below.
            Property(q => q.SccmSiteId).HasColumnName(q.yx(544637961)).IsRequired().HasColumnType(GetDbType(q.yx(544635132)));
            // AssetId is a separate nullable column from the key Id, backing the optional Asset
            // link.
            Property(q => q.AssetId).HasColumnName(q.yx(544607417)).IsOptional().HasColumnType(GetDbType(q.yx(544635132)));
            Property(q => q.ResourceId).HasColumnName(q.yx(544637976)).IsRequired().HasColumnType(GetDbType(q.yx(544635798)));
            // Name is limited to 25 characters, while the other text columns here allow 100, so a
            // 30-character name fails where a 30-character OS caption would not.
            Property(q => q.Name).HasColumnName(q.yx(544606302)).IsRequired().HasColumnType(GetDbType(q.yx(544634934))).HasMaxLength(25);
            Property(q => q.OperatingSystemNameandVersion).HasColumnName(q.yx(544637995)).IsOptional().HasColumnType(GetDbType(q.yx(544634934))).HasMaxLength(100);
            Property(q => q.ResourceDomainORWorkgroup).HasColumnName(q.yx(544638031)).IsOptional().HasColumnType(GetDbType(q.yx(544634934))).HasMaxLength(100);
            Property(q => q.FullDomainName).HasColumnName(q.yx(544638063)).IsOptional().HasColumnType(GetDbType(q.yx(544634934))).HasMaxLength(100);
            Property(q => q.PcManufacturer).HasColumnName(q.yx(544638850)).IsOptional().HasColumnType(GetDbType(q.yx(544634934))).HasMaxLength(100);
            Property(q => q.PcModel).HasColumnName(q.yx(544638873)).IsOptional().HasColumnType(GetDbType(q.yx(544634934))).HasMaxLength(100);
            Property(q => q.NumberOfProcessors).HasColumnName(q.yx(544638887)).IsOptional().HasColumnType(GetDbType(q.yx(544635132)));
            Property(q => q.TotalPhysicalMemory).HasColumnName(q.yx(544610760)).IsOptional().HasColumnType(GetDbType(q.yx(544635798)));
            Property(q => q.BiosSerialNumber).HasColumnName(q.yx(544638910)).IsOptional().HasColumnType(GetDbType(q.yx(544634934))).HasMaxLength(100);
            Property(q => q.OsCaption).HasColumnName(q.yx(544638935)).IsOptional().HasColumnType(GetDbType(q.yx(544634934))).HasMaxLength(100);
            Property(q => q.OsName).HasColumnName(q.yx(544612970)).IsOptional().HasColumnType(GetDbType(q.yx(544634934))).HasMaxLength(100);
            Property(q => q.CsdVersion).HasColumnName(q.yx(544638951)).IsOptional().HasColumnType(GetDbType(q.yx(544634934))).HasMaxLength(100);
            Property(q => q.OsManufacturer).HasColumnName(q.yx(544638966)).IsOptional().HasColumnType(GetDbType(q.yx(544634934))).HasMaxLength(100);
            Property(q => q.OsSerialNumber).HasColumnName(q.yx(544638733)).IsOptional().HasColumnType(GetDbType(q.yx(544634934))).HasMaxLength(100);
            Property(q => q.OsVersion).HasColumnName(q.yx(544606144)).IsOptional().HasColumnType(GetDbType(q.yx(544634934))).HasMaxLength(100);
            Property(q => q.NormSpeed).HasColumnName(q.yx(544638752)).IsOptional().HasColumnType(GetDbType(q.yx(544635132)));
            Property(q => q.NumberOfCores).HasColumnName(q.yx(544613112)).IsOptional().HasColumnType(GetDbType(q.yx(544635132)));
            Property(q => q.CpuManufacturer).HasColumnName(q.yx(544638768)).IsOptional().HasColumnType(GetDbType(q.yx(544634934))).HasMaxLength(100);
            // LastScanDate is required, while CreationDate below is optional, so every saved row
            // needs a scan date.
            Property(q => q.LastScanDate).HasColumnName(q.yx(544638790)).IsRequired().HasColumnType(GetDbType(q.yx(544635709)));
            Property(q => q.IpAddress).HasColumnName(q.yx(544607891)).IsOptional().HasColumnType(GetDbType(q.yx(544634934))).HasMaxLength(100);
            // Precision (18, 0) allows up to 18 digits and no decimal places, so IpNumeric holds
            // only whole numbers.
            Property(q => q.IpNumeric).HasColumnName(q.yx(544638811)).HasColumnType(GetDbType(q.yx(544635822))).IsOptional().HasPrecision(18, 0);
            Property(q => q.AssetType).HasColumnName(q.yx(544614443)).IsRequired().HasColumnType(GetDbType(q.yx(544635132)));
            Property(q => q.HasClient).HasColumnName(q.yx(544638827)).IsRequired().HasColumnType(GetDbType(q.yx(544634903)));
            Property(q => q.ClientEdition).HasColumnName(q.yx(544638843)).IsOptional().HasColumnType(GetDbType(q.yx(544635132)));
            Property(q => q.ClientVersion).HasColumnName(q.yx(544638607)).IsOptional().HasColumnType(GetDbType(q.yx(544634934))).HasMaxLength(100);
            Property(q => q.CreationDate).HasColumnName(q.yx(544606446)).IsOptional().HasColumnType(GetDbType(q.yx(544635709)));
            Property(q => q.CpuType).HasColumnName(q.yx(544638627)).IsOptional().HasColumnType(GetDbType(q.yx(544634934))).HasMaxLength(100);

            // Relationships
            this.HasRequired(t => t.SccmSite)
                .WithMany(t => t.SccmAssets)
                .HasForeignKey(d => d.SccmSiteId)
                .WillCascadeOnDelete(true);
            // Asset is optional and no foreign key is named here, so an SccmAsset can be saved
            // with no linked Asset.
            this.HasOptional(t => t.Asset);

        }
    }
}
