/*
 * Maps the Office365Organization entity onto the Office365Organizations table through the Entity
 * Framework fluent API. The constructors choose the schema, then the body sets the key, column
 * names, types, lengths and nullability, and ties eight child collections to the organization by
 * their OrganizationId column.
 */
using PrineMex.Domain.Office365;

namespace PrineMex.DL.Mappings.Office365
{
    public class Office365OrganizationMap : LsEntityTypeConfiguration<Office365Organization> {

		/// <summary>
		/// Used when no schema is given; it delegates to the schema constructor with dbo.
		/// </summary>
		public Office365OrganizationMap()
            : this("dbo")
        {
        }
		
        public Office365OrganizationMap(string schema) {
            ToTable("Office365Organizations", schema);

			// Id is the primary key, filled by a database identity column on insert rather than by
			// the caller.
			this.HasKey(p => p.Id);
			this.Property(p => p.Id).HasColumnName(@"Id").HasColumnType(GetDbType("int")).IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
			this.Property(p => p.TenantId).HasColumnName(@"TenantId").HasColumnType(GetDbType("uniqueidentifier")).IsRequired();
			// Text columns have separate length caps, such as 16 for Country and PostalCode and
			// 500 for City and CountryName, and may be null.
			this.Property(p => p.Displayname).HasColumnName(@"Displayname").HasColumnType(GetDbType("nvarchar")).HasMaxLength(256).IsOptional();
			this.Property(p => p.Country).HasColumnName(@"Country").HasColumnType(GetDbType("nvarchar")).HasMaxLength(16).IsOptional();
			this.Property(p => p.City).HasColumnName(@"City").HasColumnType(GetDbType("nvarchar")).HasMaxLength(500).IsOptional();
			this.Property(p => p.CountryName).HasColumnName(@"CountryName").HasColumnType(GetDbType("nvarchar")).HasMaxLength(500).IsOptional();
			this.Property(p => p.PostalCode).HasColumnName(@"PostalCode").HasColumnType(GetDbType("nvarchar")).HasMaxLength(16).IsOptional();
			this.Property(p => p.State).HasColumnName(@"State").HasColumnType(GetDbType("nvarchar")).HasMaxLength(256).IsOptional();
			this.Property(p => p.Street).HasColumnName(@"Street").HasColumnType(GetDbType("nvarchar")).HasMaxLength(256).IsOptional();
			this.Property(p => p.TelephoneNumber).HasColumnName(@"TelephoneNumber").HasColumnType(GetDbType("nvarchar")).HasMaxLength(50).IsOptional();
			this.Property(p => p.CompanyLastDirSyncTime).HasColumnName(@"CompanyLastDirSyncTime").HasColumnType(GetDbType("datetime2")).IsOptional();
			this.Property(p => p.DirSyncEnabled).HasColumnName(@"DirSyncEnabled").HasColumnType(GetDbType("bit")).IsOptional();

			// Relationships
			this.HasMany(t => t.Domains).WithRequired().HasForeignKey(d => d.OrganizationId);
			// For Domains and each collection below, WithRequired() with no argument gives the
			// child no navigation back to the organization, yet its OrganizationId must be set.
			this.HasMany(t => t.Users).WithRequired().HasForeignKey(d => d.OrganizationId);
			this.HasMany(t => t.Groups).WithRequired().HasForeignKey(d => d.OrganizationId);
			this.HasMany(t => t.Mailboxes).WithRequired().HasForeignKey(d => d.OrganizationId);
			this.HasMany(t => t.Licenses).WithRequired().HasForeignKey(d => d.OrganizationId);
			this.HasMany(t => t.AssignedPlans).WithRequired().HasForeignKey(d => d.OrganizationId);
			this.HasMany(t => t.Contacts).WithRequired().HasForeignKey(d => d.OrganizationId);
			this.HasMany(t => t.ActiveSyncDevices).WithRequired().HasForeignKey(d => d.OrganizationId);
		}
    }
}
