/*
 * Configures, for Entity Framework, how the CitrixNetwork entity is stored in the citrix_networks
 * table. It sets each column's name, store type, whether it is required, and its length limit. It
 * also declares two many-to-many links, to physical interfaces and to virtual interfaces, each
 * through its own join table. Store types are resolved through the base class's GetDbType rather
 * than written directly.
 */
namespace PrineMex.DL.Mappings.Citrix
{

	using System.Data.Entity;
	using System.Data.Entity.ModelConfiguration;
	using PrineMex.Domain.Citrix;

	public class CitrixNetworkMap : LsEntityTypeConfiguration<CitrixNetwork>
	{

		/// <summary>
		/// Without an argument the table goes in the dbo schema; the other overload takes any
		/// schema name.
		/// </summary>
		public CitrixNetworkMap() : this("dbo")
		{
		}

		public CitrixNetworkMap(string schema)
		{
			ToTable("citrix_networks", schema);
			HasKey(x => x.NetworkId);
			// NetworkId is an identity column, so the database assigns it on insert and a value
			// set in code before saving is not stored.
			Property(x => x.NetworkId)
							.HasColumnName("network_id")
							.HasColumnType(GetDbType("int"))
							.IsRequired()
							.HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
			Property(x => x.Name)
							.HasColumnName("name")
							.HasColumnType(GetDbType("nvarchar"))
							.IsRequired()
							.HasMaxLength(150);
			Property(x => x.Description)
							.HasColumnName("description")
							.HasColumnType(GetDbType("nvarchar"))
							.IsOptional()
							.HasMaxLength(150);
			Property(x => x.Bridge)
							.HasColumnName("bridge")
							.HasColumnType(GetDbType("nvarchar"))
							.IsOptional()
							.HasMaxLength(100);
			// Mtu is a bigint and may be null.
			Property(x => x.Mtu)
							.HasColumnName("mtu")
							.HasColumnType(GetDbType("bigint"))
							.IsOptional();
			Property(x => x.Tags)
							.HasColumnName("tags")
							.HasColumnType(GetDbType("nvarchar"))
							.IsOptional()
							.HasMaxLength(300);
			// Only the join table names are set here; their key column names are left to Entity
			// Framework's conventions.
			HasMany(x => x.PhysicalInterfaces)
							.WithMany(z => z.Networks)
							.Map(x => x.ToTable("citrix_physical_interfaces_networks"));
			HasMany(x => x.VirtualInterfaces)
							.WithMany(z => z.Networks)
							.Map(x => x.ToTable("citrix_virtual_interfaces_networks"));
		}
	}

}
