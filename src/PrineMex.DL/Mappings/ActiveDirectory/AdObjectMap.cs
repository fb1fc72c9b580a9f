/*
 * Maps the AdObject entity to an AdObject table in the given schema, defaulting to dbo. It sets an
 * identity integer key, a required account-name column and the entity's collection of AdComputers.
 */
using PrineMex.Domain.ActiveDirectory;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.DL.Mappings.ActiveDirectory
{
    public class AdObjectMap : LsEntityTypeConfiguration<AdObject>
    {
        /// <summary>
        /// The parameterless form passes dbo to the schema overload, so both constructors run the
        /// same configuration.
        /// </summary>
        public AdObjectMap()
            : this("dbo")
        {
        }

        public AdObjectMap(string schema)
        {
            ToTable("AdObject", schema);

            HasKey(e => e.Id);
            Property(e => e.Id).HasColumnName("AdObjectId").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(e => e.SamAccountName).HasColumnName("SamAccountName").HasColumnType(GetDbType("nvarchar(max)")).HasMaxLength(150).IsRequired();

            HasMany(e => e.AdComputers);
        }
    }
}
