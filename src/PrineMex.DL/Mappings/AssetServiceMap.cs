/*
 * Maps AssetService entities onto the AssetServices table and links each row to at most one
 * ServicesUni row. Column types go through GetDbType from the base configuration rather than being
 * written directly. The closing relationship makes ServiceUniqueId, stored as UniID, the foreign
 * key behind the AssetServices collection that AssetServiceUniMap names.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    public class AssetServiceMap : LsEntityTypeConfiguration<AssetService>
    {
        public AssetServiceMap() : this(schema: "") { }

        public AssetServiceMap(string schema)
        {
            // Table & Column Mappings
            this.ToTable("AssetServices", schema);

            HasKey(s => s.ServiceId);

            Property(s => s.ServiceId)
                .HasColumnName("ServiceId")
                .HasColumnType(this.GetDbType("int"))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // AssetID is only a plain nullable column; no relationship to an asset entity is
            // configured on it.
            Property(s => s.AssetId)
                .HasColumnName("AssetID")
                .HasColumnType(this.GetDbType("int"))
                .IsOptional();

            Property(s => s.ServiceUniqueId)
                .HasColumnName("UniID")
                .HasColumnType(this.GetDbType("int"))
                .IsOptional();

            // These tinyint flags are required, so each row must carry a value for them.
            Property(s => s.AcceptPause)
                .HasColumnName("AcceptPause")
                .HasColumnType(this.GetDbType("tinyint"))
                .IsRequired();

            Property(s => s.AcceptStop)
                .HasColumnName("AcceptStop")
                .HasColumnType(this.GetDbType("tinyint"))
                .IsRequired();

            Property(s => s.DesktopInteract)
                .HasColumnName("DesktopInteract")
                .HasColumnType(this.GetDbType("tinyint"))
                .IsRequired();


            Property(s => s.Started)
                .HasColumnName("Started")
                .HasColumnType(this.GetDbType("tinyint"))
                .IsOptional();

            Property(s => s.StartId)
                .HasColumnName("StartID")
                .HasColumnType(this.GetDbType("int"))
                .IsRequired();

            Property(s => s.StateId)
                .HasColumnName("StateID")
                .HasColumnType(this.GetDbType("int"))
                .IsRequired();

            Property(s => s.LastChanged)
                .HasColumnName("lastchanged")
                .HasColumnType(this.GetDbType("datetime2"))
                .IsRequired();


            // HasOptional lets UniID be null, so a service can exist without a ServicesUni row.
            // WithMany names the inverse collection, and HasForeignKey reuses the ServiceUniqueId
            // property mapped above instead of adding a separate key column.
            HasOptional(s => s.AssetServiceUni)
                .WithMany(u => u.AssetServices)
                .HasForeignKey(s => s.ServiceUniqueId);
        }
    }
}
