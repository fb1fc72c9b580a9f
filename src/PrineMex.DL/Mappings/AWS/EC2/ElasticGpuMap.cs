/*
 * Maps the ElasticGpu entity onto the "awsElasticGpus" table by setting each property's column,
 * database type, length and nullability. As with the container map, the schema is "ast" unless
 * another schema is passed.
 */
namespace PrineMex.DL.Mappings.AWS.EC2
{
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Data.Entity.ModelConfiguration;
	using PrineMex.Domain;
	using PrineMex.Domain.AWS.EC2;

	public class ElasticGpuMap : LsEntityTypeConfiguration<ElasticGpu>
	{
		public ElasticGpuMap()
			: this("ast")
		{
		}

		public ElasticGpuMap(string schema)
		{
			this.ToTable("awsElasticGpus", schema);
			this.HasKey(x => x.Id);
			this.Property(x => x.Id).HasColumnName("awsElasticGpuId").HasColumnType(GetDbType("INT")).IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
			// AwsInstanceId is a required integer column, separate from the required 50-character
			// ElasticGpuId string below.
			this.Property(x => x.AwsInstanceId).HasColumnName("awsInstanceId").HasColumnType(GetDbType("INT")).IsRequired();
			this.Property(x => x.AvailabilityZone).HasColumnName("availabilityZone").HasColumnType(GetDbType("NVARCHAR")).HasMaxLength(50).IsOptional();
			this.Property(x => x.ElasticGpuId).HasColumnName("elasticGpuId").HasColumnType(GetDbType("NVARCHAR")).HasMaxLength(50).IsRequired();
			this.Property(x => x.Health).HasColumnName("health").HasColumnType(GetDbType("NVARCHAR")).HasMaxLength(50).IsOptional();
			this.Property(x => x.State).HasColumnName("state").HasColumnType(GetDbType("NVARCHAR")).HasMaxLength(50).IsRequired();
			this.Property(x => x.Type).HasColumnName("type").HasColumnType(GetDbType("NVARCHAR")).HasMaxLength(50).IsRequired();
			this.Property(x => x.LastChanged).HasColumnName("lastChanged").HasColumnType(GetDbType("DATETIMEOFFSET")).IsRequired();
			// InstanceId has no column, so any value set on it is lost on save and is empty after
			// a load.
			this.Ignore(x => x.InstanceId);
		}
	}
}
