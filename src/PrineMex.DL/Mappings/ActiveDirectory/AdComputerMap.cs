/*
 * Maps the AdComputer entity for Entity Framework. The parameterless constructor hands the default
 * schema to the schema constructor, which sets the table, the identity key and the columns.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.DL.Mappings.ActiveDirectory
{
    using Domain.ActiveDirectory;

    public partial class AdComputerMap : LsEntityTypeConfiguration<AdComputer>
    {
        public AdComputerMap(): this(DB_SCHEMA) { }

        public AdComputerMap(string schema)
        {
            this.ToTable(TABLE_COMPUTER, schema);
            this.HasKey(t => t.Id);

            this.Property(t => t.Id).HasColumnName(COLUMN_ID).HasColumnType(GetDbType(DbType.INT)).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // AdObjectId and AssetId are required integer columns. Only Ou may be null, and it
            // holds up to 500 characters.
            this.Property(t => t.AdObjectId).HasColumnName(COLUMN_AD_OBJECT_ID).HasColumnType(GetDbType(DbType.INT)).IsRequired();
            this.Property(t => t.AssetId).HasColumnName(COLUMN_ASSET_ID).HasColumnType(GetDbType(DbType.INT)).IsRequired();
            this.Property(t => t.Ou).HasColumnName(COLUMN_OU).HasColumnType(GetDbType(DbType.STRING_50)).HasMaxLength(500).IsOptional();
        }
    }
}
