/*
 * Configures, for Entity Framework, how CitrixPhysicalBlockDevice rows are stored in
 * citrix_physical_block_devices. Each row has an identity key, a required storage id and a
 * required attached flag. Its optional text columns have different length limits.
 */
namespace PrineMex.DL.Mappings.Citrix
{

	using System.Data.Entity;
	using System.Data.Entity.ModelConfiguration;
	using PrineMex.Domain.Citrix;

	public class CitrixPhysicalBlockDeviceMap : LsEntityTypeConfiguration<CitrixPhysicalBlockDevice>
	{

		/// <summary>
		/// With no argument the table goes in the dbo schema.
		/// </summary>
		public CitrixPhysicalBlockDeviceMap() : this("dbo")
		{
		}

		public CitrixPhysicalBlockDeviceMap(string schema)
		{
			ToTable("citrix_physical_block_devices", schema);
			HasKey(x => x.DeviceId);
			Property(x => x.DeviceId)
							.HasColumnName("device_id")
							.HasColumnType(GetDbType("int"))
							.IsRequired()
							.HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
			// StorageId is a required int, but no relationship to a storage entity is configured
			// in this map.
			Property(x => x.StorageId)
							.HasColumnName("storage_id")
							.HasColumnType(GetDbType("int"))
							.IsRequired();
			// CurrentlyAttached maps to a non-null bit column.
			Property(x => x.CurrentlyAttached)
							.HasColumnName("currently_attached")
							.HasColumnType(GetDbType("bit"))
							.IsRequired();
			Property(x => x.Location)
							.HasColumnName("location")
							.HasColumnType(GetDbType("nvarchar"))
							.IsOptional()
							.HasMaxLength(150);
			Property(x => x.Username)
							.HasColumnName("username")
							.HasColumnType(GetDbType("nvarchar"))
							.IsOptional()
							.HasMaxLength(150);
			// Type and Version have tighter limits, 50 and 30 characters, than the 150 used for
			// Location and Username.
			Property(x => x.Type)
							.HasColumnName("type")
							.HasColumnType(GetDbType("nvarchar"))
							.IsOptional()
							.HasMaxLength(50);
			Property(x => x.Version)
							.HasColumnName("version")
							.HasColumnType(GetDbType("nvarchar"))
							.IsOptional()
							.HasMaxLength(30);
		}
	}

}
