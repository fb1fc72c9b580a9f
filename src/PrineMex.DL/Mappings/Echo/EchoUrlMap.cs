/*
 * Maps EchoUrl entities to the EchoUrl table with a Guid key and a required Url column of at most
 * 256 characters.
 */
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain.Echo;

namespace PrineMex.DL.Mappings.Echo
{
    public class EchoUrlMap : LsEntityTypeConfiguration<EchoUrl>
    {
        public EchoUrlMap()
		    : this(LsSchemas.dbo)
		{ }

        public EchoUrlMap(string schema)
        {
            ToTable(LsTableNames.EchoUrl, schema);
            
            // Primary	
            HasKey(t => t.Id);

            // Properties
            Property(t => t.Id).HasColumnName(LsTableNames.EchoUrl + LsColumnNames.Id).HasColumnType(GetDbType(LsTypeNames.Guid)).IsRequired();
            Property(t => t.Url).HasColumnName(LsTableNames.EchoUrl + LsColumnNames.Url).HasColumnType(GetDbType(LsTypeNames.String)).IsRequired().HasMaxLength(256);

            // Ignore
            Ignore(t => t.EchoGroupUrls);
        }
    }
}
