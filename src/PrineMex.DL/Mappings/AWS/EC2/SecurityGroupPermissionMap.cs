/*
 * Maps the SecurityGroupPermission entity onto its table through fluent configuration calls. The
 * parameterless constructor passes the schema "dbo" to the schema constructor, which sets the
 * table, key, column names, types and nullability. It also links each permission to its ip-range
 * rows.
 */
#region

using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.AWS.EC2;

#endregion

namespace PrineMex.DL.Mappings.AWS.EC2
{
    // ReSharper disable once UnusedType.Global
    public class SecurityGroupPermissionMap : LsEntityTypeConfiguration<SecurityGroupPermission>
    {
        public SecurityGroupPermissionMap() : this("dbo") { }

        public SecurityGroupPermissionMap(string schema)
        {
            ToTable("SecurityGroupPermission", schema);
            HasKey(t => t.Id);
            // The key is an identity column, so a new permission gets its Id from the database on
            // insert and not from code.
            Property(t => t.Id).HasColumnName("SecurityGroupPermissionId").HasColumnType(SqlDbTypeId).IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // The property AWSSecurityGroupId is stored in a column named SecurityGroupId, so the
            // property name and the column name differ here.
            Property(t => t.AWSSecurityGroupId).HasColumnName("SecurityGroupId").HasColumnType(SqlDbTypeId)
                .IsRequired();
            Property(t => t.FromPort).HasColumnName("FromPort").HasColumnType(SqlDbTypeId).IsOptional();
            Property(t => t.ToPort).HasColumnName("ToPort").HasColumnType(SqlDbTypeId).IsOptional();
            Property(t => t.IpProtocol).HasColumnName("IpProtocol").HasColumnType(SqlDbTypeVarchar).HasMaxLength(255)
                .IsOptional();
            Property(t => t.IsInbound).HasColumnName("IsInbound").HasColumnType(SqlDbTypeBool).IsOptional();
            Property(t => t.LastChanged).HasColumnName("LastChanged").HasColumnType(SqlDbTypeDatetime).IsOptional();

            // WithRequired means every ip-range row must have a parent permission, joined through
            // the ip range's AwsSecurityGroupPermissionId property.
            HasMany(t => t.SecurityGroupPermissionIpRanges).WithRequired().HasForeignKey(ip =>
                ip.AwsSecurityGroupPermissionId);
        }
    }
}
