/*
 * Maps the TPM entity to a table in a chosen schema: a database-generated key, a required
 * ChromeOsId int column, six text fields and a required LastChanged timestamp. The parameterless
 * constructor forwards a fixed default schema name to the schema-taking constructor, so both
 * produce the same mapping.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.ChromeOs;

namespace PrineMex.DL.Mappings.ChromeOs
{
    public class ChromeOsTpmMap : LsEntityTypeConfiguration<ChromeOsTpm>
    {
        public ChromeOsTpmMap() : this("qtpluginLc_d")
        {
        }

        public ChromeOsTpmMap(string schema)
        {
            ToTable("_k", schema);
            HasKey(x => x.Id);
            // Id is generated by the database on insert, so callers do not assign it.
            Property(x => x.Id).HasColumnName("Id").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.ChromeOsId).HasColumnName("ChromeOsId").HasColumnType(GetDbType("int")).IsRequired();
            // Unlike ChromeOsId and LastChanged, these text columns are not marked required here;
            // each is declared with a 100-character limit.
            Property(x => x.Family).HasColumnName("Family").HasColumnType(GetDbType("nvarchar")).HasMaxLength(100);
            Property(x => x.FirmwareVersion).HasColumnName("FirmwareVersion").HasColumnType(GetDbType("nvarchar")).HasMaxLength(100);
            Property(x => x.ManufacturerCode).HasColumnName("ManufacturerCode").HasColumnType(GetDbType("nvarchar")).HasMaxLength(100);
            Property(x => x.SpecLevel).HasColumnName("SpecLevel").HasColumnType(GetDbType("nvarchar")).HasMaxLength(100);
            Property(x => x.ModelNumber).HasColumnName("ModelNumber").HasColumnType(GetDbType("nvarchar")).HasMaxLength(100);
            Property(x => x.VendorSpecific).HasColumnName("VendorSpecific").HasColumnType(GetDbType("nvarchar")).HasMaxLength(100);
            Property(x => x.LastChanged).HasColumnName("LastChanged").HasColumnType(GetDbType("datetime")).IsRequired();
        }
    }
}
