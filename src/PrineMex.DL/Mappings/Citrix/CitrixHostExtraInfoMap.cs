/*
 * Maps the CitrixHostExtraInfo entity onto the Citrix_ExtraInfo table as key/value rows tied to a
 * host. Info_id is a database-generated key, Host_id and Info_type_id are required, and Key and
 * Value are optional strings with length caps.
 */
using PrineMex.Domain.Citrix;

using System.ComponentModel.DataAnnotations.Schema;


namespace PrineMex.DL.Mappings.Citrix
{
    public class CitrixHostExtraInfoMap: LsEntityTypeConfiguration<CitrixHostExtraInfo>
    {        
        /// <summary>
        /// The default constructor delegates to the schema overload with dbo.
        /// </summary>
        public CitrixHostExtraInfoMap() : this("dbo")
        { }

        public CitrixHostExtraInfoMap(string schema)
        {
            ToTable("Citrix_ExtraInfo", schema);
            HasKey<int>(t => t.InfoId);
            // Identity means Info_id is assigned by the database when a row is inserted.
            Property(c => c.InfoId).HasColumnName("Info_id").HasColumnType(GetDbType<int>()).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(c => c.HostId).HasColumnName("Host_id").HasColumnType(GetDbType<int>()).IsRequired();
            Property(c => c.InfoTypeId).HasColumnName("Info_type_id").HasColumnType(GetDbType<int>()).IsRequired();
            // Key may be null and is limited to 150 characters; Value allows 300.
            Property(c => c.Key).HasColumnName("Key").HasColumnType(GetDbType<string>()).IsOptional().HasMaxLength(150);
            Property(c => c.Value).HasColumnName("Value").HasColumnType(GetDbType<string>()).IsOptional().HasMaxLength(300);
        }
    }
}
