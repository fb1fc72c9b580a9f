/*
 * Maps the exchange license entity to the exchangelicense table with Entity Framework's fluent
 * configuration: a database-generated int key, a required server id and three required varchar
 * columns with length limits. Its Users collection becomes a many-to-many link with no inverse
 * navigation on the user side. The empty Map action sets no names, so EF's conventions name the
 * join table and its key columns.
 */
using PrineMex.Domain.Exchange;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;

namespace PrineMex.DL.Mappings.Exchange
{
    public class ExchangeLicenseMap : LsEntityTypeConfiguration<Domain.Exchange.ExchangeLicense>
    {
        public ExchangeLicenseMap() : this(DatabaseConstants.SystemSchema) { }

        public ExchangeLicenseMap(string schema)
        {
            ToTable("exchangelicense", schema);            
            // Primary key            
            HasKey(x => x.Id);
            // Properties                        
            Property(x => x.Id).HasColumnName("id").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);            
            // Table & Column Mappings            
            Property(x => x.ServerId).HasColumnName("serverid").HasColumnType(GetDbType("int")).IsRequired();            
            // HasMaxLength caps product and license names at 256 characters and unit labels at 50;
            // EF validation rejects longer values on save.
            Property(x => x.ProductName).HasColumnName("productname").HasColumnType(GetDbType("varchar")).IsRequired().HasMaxLength(256);            
            Property(x => x.UnitLabel).HasColumnName("unitlabel").HasColumnType(GetDbType("varchar")).IsRequired().HasMaxLength(50);            
            Property(x => x.LicenseName).HasColumnName("licensename").HasColumnType(GetDbType("varchar")).IsRequired().HasMaxLength(256);
            // Relationships
            HasMany(t => t.Users).WithMany().Map(x => { });
        }
    }
}
