/*
 * Configures, for Entity Framework, how CitrixPci records are stored in the citrix_pcis table.
 * Each record has a database-generated key, a required host id and a required class name. Its
 * vendor and device name columns are optional.
 */
namespace PrineMex.DL.Mappings.Citrix
{

	using System.Data.Entity;
	using System.Data.Entity.ModelConfiguration;
	using PrineMex.Domain.Citrix;

	public class CitrixPciMap : LsEntityTypeConfiguration<CitrixPci>
	{

		/// <summary>
		/// With no argument the table goes in the dbo schema.
		/// </summary>
		public CitrixPciMap() : this("dbo")
		{
		}

		public CitrixPciMap(string schema)
		{
			ToTable("citrix_pcis", schema);
			HasKey(x => x.PciId);
			Property(x => x.PciId)
							.HasColumnName("pci_id")
							.HasColumnType(GetDbType("int"))
							.IsRequired()
							.HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
			// HostId is a required plain int; this map declares no navigation property or foreign
			// key for it.
			Property(x => x.HostId)
							.HasColumnName("host_id")
							.HasColumnType(GetDbType("int"))
							.IsRequired();
			// Every text column here is nvarchar(150). With Entity Framework's default validation,
			// a longer value makes SaveChanges fail rather than being cut short. Only ClassName
			// must be non-null.
			Property(x => x.ClassName)
							.HasColumnName("class_name")
							.HasColumnType(GetDbType("nvarchar"))
							.IsRequired()
							.HasMaxLength(150);
			Property(x => x.DeviceName)
							.HasColumnName("device_name")
							.HasColumnType(GetDbType("nvarchar"))
							.IsOptional()
							.HasMaxLength(150);
			Property(x => x.SubsystemDeviceName)
							.HasColumnName("subsystem_device_name")
							.HasColumnType(GetDbType("nvarchar"))
							.IsOptional()
							.HasMaxLength(150);
			Property(x => x.SubsystemVendorName)
							.HasColumnName("subsystem_vendor_name")
							.HasColumnType(GetDbType("nvarchar"))
							.IsOptional()
							.HasMaxLength(150);
			Property(x => x.VendorName)
							.HasColumnName("vendor_name")
							.HasColumnType(GetDbType("nvarchar"))
							.IsOptional()
							.HasMaxLength(150);
		}
	}

}
