/*
 * Maps the Container entity onto an Entity Framework 6 table by giving each property its column
 * name, database type, length limit and nullability. It also declares the container's links to its
 * subnets, instances and security groups, and its required asset. The parameterless constructor
 * passes the schema "ast" to the other constructor.
 */
namespace PrineMex.DL.Mappings.AWS.EC2
{
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Data.Entity.ModelConfiguration;
	using PrineMex.Domain;
	using PrineMex.Domain.AWS.EC2;

	public class ContainerMap : LsEntityTypeConfiguration<Container>
	{
		public ContainerMap()
			: this("ast")
		{
		}

		public ContainerMap(string schema)
		{
			this.ToTable("awsContainers", schema);
			this.HasKey(x => x.Id);
			// With Identity, the database assigns the key on insert, so a new container is saved
			// with Id left at its default value.
			this.Property(x => x.Id).HasColumnName("awsContainerId").HasColumnType(GetDbType("INT")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
			this.Property(x => x.AssetId).HasColumnName("assetId").HasColumnType(GetDbType("INT")).IsRequired();
			this.Property(x => x.Type).HasColumnName("type").HasColumnType(GetDbType("NVARCHAR")).HasMaxLength(50).IsOptional();
			this.Property(x => x.IsDefault).HasColumnName("isDefault").HasColumnType(GetDbType("BIT")).IsOptional();
			this.Property(x => x.State).HasColumnName("containerState").HasColumnType(GetDbType("NVARCHAR")).HasMaxLength(50).IsOptional();
			this.Property(x => x.VpcId).HasColumnName("vpcId").HasColumnType(GetDbType("NVARCHAR")).HasMaxLength(50).IsOptional();
			this.Property(x => x.Region).HasColumnName("regionName").HasColumnType(GetDbType("NVARCHAR")).HasMaxLength(50).IsOptional();
			this.Property(x => x.RegionCode).HasColumnName("regionCode").HasColumnType(GetDbType("NVARCHAR")).HasMaxLength(50).IsOptional();
			this.Property(x => x.InstanceTenancy).HasColumnName("instanceTenancy").HasColumnType(GetDbType("NVARCHAR")).HasMaxLength(50).IsOptional();
			this.Property(x => x.LastChanged).HasColumnName("lastChanged").HasColumnType(GetDbType("DATETIMEOFFSET")).IsRequired();
			// WithRequired makes AwsContainerId non-nullable on each child, so a subnet, instance
			// or security group cannot be saved without an owning container.
			this.HasMany(x => x.Subnets).WithRequired().HasForeignKey(x => x.AwsContainerId);
			this.HasMany(x => x.Instances).WithRequired().HasForeignKey(x => x.AwsContainerId);
			this.HasMany(x => x.SecurityGroups).WithRequired().HasForeignKey(x => x.AwsContainerId);
			this.HasRequired(x => x.Asset);
			// Name gets no column, so it is neither saved nor loaded, and LINQ-to-Entities queries
			// cannot filter or sort on it.
			this.Ignore(x => x.Name);
		}
	}
}
