/*
 * Maps the RecognitionConfiguration entity to its table, using the same key, column names and
 * column types that the license token map uses for Id, Environment, Token and LastChanged. Unlike
 * that map, it has no token-type column and ignores no property. The parameterless constructor
 * passes a fixed default schema to the constructor that does the mapping.
 */
using PrineMex.Domain.Configuration;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.DL.Mappings.Configuration
{
    public class RecognitionConfigurationMap : LsEntityTypeConfiguration<RecognitionConfiguration>
    {
        public RecognitionConfigurationMap()
            : this(Cultures.CN_TERM_SDBO)
        {
        }

        public RecognitionConfigurationMap(string schema)
        {
            //Table & Column Mappings
            ToTable(Cultures.CN_TERM_EXFA, schema);
            HasKey(x => x.Id);
            // The key is a database-generated identity, assigned when a row is inserted.
            Property(x => x.Id)
                .HasColumnName(Cultures.CN_TERM_FCRU)
                .HasColumnType(GetDbType(Cultures.CN_NUM_INT))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Environment)
                .HasColumnName(Cultures.CN_TERM_ATIZ)
                .HasColumnType(GetDbType(Cultures.CN_NUM_INT))
                .IsRequired();
            Property(x => x.Token)
                .HasColumnName(Cultures.CN_TERM_EXFX)
                .HasColumnType(GetDbType(Cultures.CN_TERM_XUVR))
                .IsRequired()
                .HasMaxLength(4000);
            Property(x => x.LastChanged)
                .HasColumnName(Cultures.CN_TERM_EXFS)
                .HasColumnType(GetDbType(Cultures.CN_TERM_YFZD))
                .IsRequired();
        }
    }
}
