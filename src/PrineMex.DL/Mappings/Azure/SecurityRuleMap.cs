/*
 * Maps the SecurityRule entity onto a database table using Entity Framework's fluent
 * configuration: table and schema, key, column names and types, nullability and length limits. The
 * parameterless constructor passes the Azure schema to the other constructor, so all mapping
 * happens in one place. Region, Tags and TagsInternal are excluded from persistence.
 */
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain.AzureScanning;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.DL.Mappings.Azure
{
    public class SecurityRuleMap : LsEntityTypeConfiguration<SecurityRule>
    {
        public SecurityRuleMap() : this(Schema.Azure) { }
        /// <summary>
        /// Callers can pass another schema name to map the same column layout into a different
        /// schema.
        /// </summary>
        public SecurityRuleMap(string schema)
        {
            ToTable(Table.SecurityRule, schema);
            HasKey(e => e.Id);
            // As an identity column, Id is generated by the database on insert, so new rules are
            // added with Id left at its default and Entity Framework reads back the stored value.
            Property(e => e.Id).HasColumnName(LsColumnSet.SecurityRuleTable.Id).HasColumnType(GetDbType<int>()).IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Only a required integer column is configured here; this map declares no relationship
            // or navigation to a network security group.
            Property(e => e.NetworkSecurityGroupId).HasColumnName(LsColumnSet.SecurityRuleTable.NetworkSecurityGroupId).HasColumnType(GetDbType<int>()).IsRequired();
            // AzureId uses a literal 500 rather than a MaxLength constant; longer strings fail
            // length validation when saved.
            Property(e => e.AzureId).HasColumnName(LsColumnSet.SecurityRuleTable.AzureId).HasColumnType(GetDbType<string>()).IsRequired().HasMaxLength(500);
            Property(e => e.Name).HasColumnName(LsColumnSet.SecurityRuleTable.Name).HasColumnType(GetDbType<string>()).IsRequired().HasMaxLength(MaxLength.TwoHundredAndFiftyFive);
            Property(e => e.RuleType).HasColumnName(LsColumnSet.SecurityRuleTable.RuleType).HasColumnType(GetDbType<string>()).IsRequired().HasMaxLength(MaxLength.Twenty);
            // The IsOptional properties map to nullable columns, unlike Name, RuleType and
            // Priority, which must be set.
            Property(e => e.ProvisioningState).HasColumnName(LsColumnSet.SecurityRuleTable.ProvisioningState).HasColumnType(GetDbType<string>()).IsOptional().HasMaxLength(MaxLength.Fifty);
            Property(e => e.Access).HasColumnName(LsColumnSet.SecurityRuleTable.Access).HasColumnType(GetDbType<string>()).IsOptional().HasMaxLength(MaxLength.Fifty);
            Property(e => e.Priority).HasColumnName(LsColumnSet.SecurityRuleTable.Priority).HasColumnType(GetDbType<int>()).IsRequired();
            Property(e => e.Description).HasColumnName(LsColumnSet.SecurityRuleTable.Description).HasColumnType(GetDbType<string>()).IsOptional().HasMaxLength(MaxLength.TwoHundredAndFiftyFive);
            Property(e => e.Direction).HasColumnName(LsColumnSet.SecurityRuleTable.Direction).HasColumnType(GetDbType<string>()).IsOptional().HasMaxLength(MaxLength.Fifty);
            Property(e => e.Protocol).HasColumnName(LsColumnSet.SecurityRuleTable.Protocol).HasColumnType(GetDbType<string>()).IsOptional().HasMaxLength(MaxLength.Twenty);
            Property(e => e.DestinationPortRange).HasColumnName(LsColumnSet.SecurityRuleTable.DestinationPortRange).HasColumnType(GetDbType<string>()).IsOptional().HasMaxLength(MaxLength.TwoHundredAndFiftyFive);
            Property(e => e.SourcePortRange).HasColumnName(LsColumnSet.SecurityRuleTable.SourcePortRange).HasColumnType(GetDbType<string>()).IsOptional().HasMaxLength(MaxLength.TwoHundredAndFiftyFive);
            Property(e => e.DestinationAddressPrefix).HasColumnName(LsColumnSet.SecurityRuleTable.DestinationAddressPrefix).HasColumnType(GetDbType<string>()).IsOptional().HasMaxLength(MaxLength.Hundered);
            Property(e => e.SourceAddressPrefix).HasColumnName(LsColumnSet.SecurityRuleTable.SourceAddressPrefix).HasColumnType(GetDbType<string>()).IsOptional().HasMaxLength(MaxLength.Hundered);
            // Ignored properties get no column, so values set on them are lost when a rule is
            // reloaded from the database.
            Ignore(q => q.Region);
            Ignore(e => e.Tags);
            Ignore(e => e.TagsInternal);
        }
    }
}
