/*
 * Maps the exchange mailbox address entity to the exchangemailboxaddress table in the chosen
 * schema, defaulting to DatabaseConstants.SystemSchema, with an identity key, a required mailbox
 * id and an address column.
 */
using PrineMex.Domain.Exchange;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;

namespace PrineMex.DL.Mappings.Exchange
{
    public class ExchangeMailboxAddressMap : LsEntityTypeConfiguration<Domain.Exchange.ExchangeMailboxAddress>
    {
        public ExchangeMailboxAddressMap() : this(DatabaseConstants.SystemSchema) { }

        public ExchangeMailboxAddressMap(string schema)
        {
            ToTable("exchangemailboxaddress", schema);
            // Primary key            
            HasKey(x => x.Id);            
            // Properties                        
            Property(x => x.Id).HasColumnName("id").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);            
            // Table & Column Mappings            
            Property(x => x.MailboxId).HasColumnName("mailboxid").HasColumnType(GetDbType("int")).IsRequired();            
            // The address may be null, unlike the mailbox id, and holds at most 256 characters; no
            // relationship to a mailbox is configured, so mailboxid stays a plain int column.
            Property(x => x.Address).HasColumnName("address").HasColumnType(GetDbType("varchar")).HasMaxLength(256).IsOptional();
        }
    }
}
