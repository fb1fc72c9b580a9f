/*
 * Maps the exchange group member entity to the exchangegroupmembers table with Entity Framework's
 * fluent configuration, naming each column and passing its type name through GetDbType. Only the
 * key and three int columns are configured; no relationships are declared.
 */
using PrineMex.Domain.Exchange;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;

namespace PrineMex.DL.Mappings.Exchange
{
    public class ExchangeGroupMemberMap : LsEntityTypeConfiguration<Domain.Exchange.ExchangeGroupMember>
    {
        /// <summary>
        /// Without an argument the table goes into DatabaseConstants.SystemSchema; the other
        /// constructor lets callers choose the schema.
        /// </summary>
        public ExchangeGroupMemberMap() : this(DatabaseConstants.SystemSchema) { }

        public ExchangeGroupMemberMap(string schema)
        {
            ToTable("exchangegroupmembers", schema);            
            // Primary key            
            HasKey(x => x.Id);                        
            // Properties                        
            Property(x => x.Id).HasColumnName("id").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);            
            // Table & Column Mappings            
            Property(x => x.GroupId).HasColumnName("groupid").HasColumnType(GetDbType("int")).IsRequired();            
            // The user and child group columns are both nullable, and nothing here requires
            // exactly one of them, so a row may hold either, both or neither.
            Property(x => x.UserId).HasColumnName("userid").HasColumnType(GetDbType("int")).IsOptional();            
            Property(x => x.ChildGroupId).HasColumnName("childgroupid").HasColumnType(GetDbType("int")).IsOptional();
        }
    }
}
