/*
 * Maps the LicenseToken entity onto a database table through the fluent configuration inherited
 * from its base class, setting the table name, the key and four required columns, and leaving
 * ErrorMessage unmapped so it has no column. All the mapping happens in the constructor that takes
 * a schema, and the parameterless constructor passes a fixed default schema to it.
 */
using PrineMex.Domain.Configuration;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.DL.Mappings.Configuration
{   
    public class LicenseTokenMap : LsEntityTypeConfiguration<LicenseToken>
    {
        public LicenseTokenMap()
            : this(Cultures.CN_TERM_SDBO)
        {
        }

        public LicenseTokenMap(string schema)
        {
            //Table & Column Mappings
            ToTable(Cultures.CN_TERM_EXHDO, schema);
            HasKey(x => x.Id);
            // Id is the key and is marked as database-generated identity, so the database assigns
            // its value when a new row is inserted.
            Property(x => x.Id)
                .HasColumnName(Cultures.CN_TERM_FCRU)
                .HasColumnType(GetDbType(Cultures.CN_NUM_INT))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Environment)
                .HasColumnName(Cultures.CN_TERM_ATIZ)
                .HasColumnType(GetDbType(Cultures.CN_NUM_INT))
                .IsRequired();
            Property(x => x.TokenType)
                .HasColumnName(Cultures.CN_TERM_EXFW)
                .HasColumnType(GetDbType(Cultures.CN_NUM_INT))
                .IsRequired();
            // Token is the only column here given a length limit, 4000 characters.
            Property(x => x.Token)
                .HasColumnName(Cultures.CN_TERM_EXFX)
                .HasColumnType(GetDbType(Cultures.CN_TERM_XUVR))
                .IsRequired()
                .HasMaxLength(4000);
            Property(x => x.LastChanged)
                .HasColumnName(Cultures.CN_TERM_EXFS)
                .HasColumnType(GetDbType(Cultures.CN_TERM_YFZD))
                .IsRequired();

            // Ignored
            Ignore(x => x.ErrorMessage);
        }
    }
}
