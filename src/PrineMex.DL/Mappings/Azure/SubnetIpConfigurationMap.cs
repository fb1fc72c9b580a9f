/*
 * Configures how the SubnetIpConfiguration entity maps to a database table. It sets the table and
 * schema, makes Id an identity primary key, and gives each stored property a column name, column
 * type, required or optional status and, for strings, a length limit. It also leaves three
 * properties out of the mapping. Each table name, column name and type name passed to GetDbType
 * comes from a q.yx call with a numeric argument.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.AzureScanning;
using PrineMex.Utilities;

namespace PrineMex.DL.Mappings.Azure
{
    public class SubnetIpConfigurationMap : LsEntityTypeConfiguration<SubnetIpConfiguration>
    {
        /// <summary>
        /// The parameterless constructor chains to the schema overload, so both constructors build
        /// the same mapping and differ only in the schema argument.
        /// </summary>
        public SubnetIpConfigurationMap() : this(q.yx(544606364))
        {
        }

        /// <summary>
        /// The schema is passed straight to ToTable, and nothing here checks it for null or empty.
        /// </summary>
        public SubnetIpConfigurationMap(string schema)
        {
            ToTable(q.yx(544619159), schema);

            // Keys
            HasKey(e => e.Id);

            // Properties
            // Primary Key
            Property(e => e.Id)
                .HasColumnName(q.yx(544612679))
                .HasColumnType(GetDbType(q.yx(544635132)))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Properties
            Property(t => t.AzureId)
                .HasColumnName(q.yx(544613372))
                .HasColumnType(GetDbType(q.yx(544634934)))
                .IsRequired()
                .HasMaxLength(500);

            // SubnetId uses the same type argument as Id and has no length limit. No relationship
            // is configured here, so it is stored as a plain required value.
            Property(t => t.SubnetId)
                .HasColumnName(q.yx(544619195))
                .HasColumnType(GetDbType(q.yx(544635132)))
                .IsRequired();

            Property(t => t.Name)
                .HasColumnName(q.yx(544606302))
                .HasColumnType(GetDbType(q.yx(544634934)))
                .IsRequired()
                .HasMaxLength(255);

            // The optional string columns from here on accept null. Their limits bound the stored
            // text: 20 characters for PrivateIpAddress fits a dotted IPv4 address of at most 15
            // characters.
            Property(t => t.ProvisioningState)
                .HasColumnName(q.yx(544613143))
                .HasColumnType(GetDbType(q.yx(544634934)))
                .IsOptional()
                .HasMaxLength(50);

            Property(t => t.PrivateIpAddress)
                .HasColumnName(q.yx(544608207))
                .HasColumnType(GetDbType(q.yx(544634934)))
                .IsOptional()
                .HasMaxLength(20);

            Property(t => t.PrivateIpAddressVersion)
                .HasColumnName(q.yx(544613484))
                .HasColumnType(GetDbType(q.yx(544634934)))
                .IsOptional()
                .HasMaxLength(5);

            Property(t => t.PrivateIpAllocationMethod)
                .HasColumnName(q.yx(544614282))
                .HasColumnType(GetDbType(q.yx(544634934)))
                .IsOptional()
                .HasMaxLength(10);

            // IsPrimary and HasAssignedLoadBalancer share a third type argument, and both are
            // required.
            Property(t => t.IsPrimary)
                .HasColumnName(q.yx(544614314))
                .HasColumnType(GetDbType(q.yx(544634903)))
                .IsRequired();

            Property(t => t.PublicIpAddress)
                .HasColumnName(q.yx(544614330))
                .HasColumnType(GetDbType(q.yx(544634934)))
                .IsOptional()
                .HasMaxLength(20);

            Property(t => t.PublicIpAddressVersion)
                .HasColumnName(q.yx(544614352))
                .HasColumnType(GetDbType(q.yx(544634934)))
                .IsOptional()
                .HasMaxLength(5);

            Property(t => t.PublicIpAllocationMethod)
                .HasColumnName(q.yx(544614383))
                .HasColumnType(GetDbType(q.yx(544634934)))
                .IsOptional()
                .HasMaxLength(10);

            Property(t => t.Fqdn)
                .HasColumnName(q.yx(544614156))
                .HasColumnType(GetDbType(q.yx(544634934)))
                .IsOptional()
                .HasMaxLength(100);

            Property(t => t.ReverseFqdn)
                .HasColumnName(q.yx(544614169))
                .HasColumnType(GetDbType(q.yx(544634934)))
                .IsOptional()
                .HasMaxLength(100);

            Property(t => t.LeafDomainLabel)
                .HasColumnName(q.yx(544614187))
                .HasColumnType(GetDbType(q.yx(544634934)))
                .IsOptional()
                .HasMaxLength(100);

            // IdleTimeoutInMinutes is required and uses the same type argument as Id.
            Property(t => t.IdleTimeoutInMinutes)
                .HasColumnName(q.yx(544614209))
                .HasColumnType(GetDbType(q.yx(544635132)))
                .IsRequired();

            Property(t => t.HasAssignedLoadBalancer)
                .HasColumnName(q.yx(544614234))
                .HasColumnType(GetDbType(q.yx(544634903)))
                .IsRequired();

            // These ignored properties get no column, so they are never read from or written to
            // the table.
            Ignore(t => t.Tags);
            Ignore(t => t.TagsInternal);
            Ignore(t => t.Region);
        }
    }
}
