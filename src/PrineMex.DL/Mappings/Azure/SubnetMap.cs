/*
 * Maps the Subnet domain type to a table in a given schema: an identity integer key, required and
 * optional columns with length limits, links to a network security group and to subnet IP
 * configurations, and two tag properties kept out of storage. All setup happens in the schema
 * constructor; the parameterless one only supplies a default schema.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using PrineMex.Domain.AzureScanning;


namespace PrineMex.DL.Mappings.Azure
{
    public class SubnetMap : LsEntityTypeConfiguration<Subnet>
    {
        /// <summary>
        /// Passes a fixed schema value on, so both constructors give the same mapping apart from
        /// the schema.
        /// </summary>
        public SubnetMap()
            : this(PrineMex.Utilities.q.yx(544606364))
        {
        }

        public SubnetMap(string schema)
        {
            // Table & Column Mappings
            this.ToTable(PrineMex.Utilities.q.yx(544619215), schema);
            // The key is also configured below as an identity column, so the database assigns Id
            // on insert.
            this.HasKey<int>((Expression<Func<Subnet, int>>)(t => t.Id));

            this.Property<int>(t => t.Id).HasColumnName(PrineMex.Utilities.q.yx(544612679)).HasColumnType(this.GetDbType(PrineMex.Utilities.q.yx(544635132))).IsRequired().HasDatabaseGeneratedOption(new DatabaseGeneratedOption?(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity));
            this.Property<int>(t => t.NetworkId).HasColumnName(PrineMex.Utilities.q.yx(544619234)).HasColumnType(this.GetDbType(PrineMex.Utilities.q.yx(544635132))).IsRequired();
            // The nullable int? foreign key is optional, which matches the optional
            // NetworkSecurityGroup navigation below, so a subnet may have no security group.
            this.Property<int>((Expression<Func<Subnet, int?>>)(t => t.NetworkSecurityGroupId)).HasColumnName(PrineMex.Utilities.q.yx(544614041)).HasColumnType(this.GetDbType(PrineMex.Utilities.q.yx(544635132))).IsOptional();
            this.Property((Expression<Func<Subnet, string>>)(t => t.AzureId)).HasColumnName(PrineMex.Utilities.q.yx(544613372)).HasColumnType(this.GetDbType(PrineMex.Utilities.q.yx(544634934))).IsRequired().HasMaxLength(500);
            this.Property((Expression<Func<Subnet, string>>)(t => t.Name)).HasColumnName(PrineMex.Utilities.q.yx(544606302)).HasColumnType(this.GetDbType(PrineMex.Utilities.q.yx(544634934))).IsRequired().HasMaxLength(255);
            this.Property((Expression<Func<Subnet, string>>)(t => t.Region)).HasColumnName(PrineMex.Utilities.q.yx(544606918)).HasColumnType(this.GetDbType(PrineMex.Utilities.q.yx(544634934))).IsOptional().HasMaxLength(50);
            this.Property((Expression<Func<Subnet, string>>)(t => t.ProvisioningState)).HasColumnName(PrineMex.Utilities.q.yx(544613143)).HasColumnType(this.GetDbType(PrineMex.Utilities.q.yx(544634934))).IsOptional().HasMaxLength(50);
            // Lengths are capped per column: AzureId 500, Name 255, Region and ProvisioningState
            // 50, AddressPrefix 25. AzureId, Name and AddressPrefix are required.
            this.Property((Expression<Func<Subnet, string>>)(t => t.AddressPrefix)).HasColumnName(PrineMex.Utilities.q.yx(544619257)).HasColumnType(this.GetDbType(PrineMex.Utilities.q.yx(544634934))).IsRequired().HasMaxLength(25);

            // Relationships
            this.HasOptional<NetworkSecurityGroup>((Expression<Func<Subnet, NetworkSecurityGroup>>)(t => t.NetworkSecurityGroup));
            // Only this side of the collection is declared; no inverse or foreign key is named
            // here.
            this.HasMany<SubnetIpConfiguration>((Expression<Func<Subnet, ICollection<SubnetIpConfiguration>>>)(t => t.SubnetIpConfigurations));

            // IGNORE Columns
            this.Ignore<IDictionary<string, string>>((Expression<Func<Subnet, IDictionary<string, string>>>)(t => t.Tags));
            // Neither Tags nor TagsInternal gets a column, so their values are not stored through
            // this mapping.
            this.Ignore<string>((Expression<Func<Subnet, string>>)(t => t.TagsInternal));
        }
    }
}
