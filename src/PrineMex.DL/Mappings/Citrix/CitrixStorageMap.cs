/*
 * Configures how Entity Framework maps the storage entity to a database table. The parameterless
 * constructor supplies a fixed schema and chains to the schema constructor. That constructor sets
 * the table, the identity key, the column names, types, nullability and length limits, two
 * collection navigations, and two properties kept out of the database. Every column type comes
 * from the base class's GetDbType, so a change there affects every column here.
 */
namespace PrineMex.DL.Mappings.Citrix
{
    using System.Data.Entity.ModelConfiguration;

    using PrineMex.Domain.Citrix;

    public class CitrixStorageMap : LsEntityTypeConfiguration<CitrixStorage>
    {
        /// <summary>
        /// Chaining lets both constructors share one body, so only the schema differs between them.
        /// </summary>
        public CitrixStorageMap() : this(q.yx(544606364))
        {
        }

        public CitrixStorageMap(string schema)
        {
            this.ToTable(q.yx(544656845), schema);
            this.HasKey(x => x.StorageId);

            // Identity means the database assigns StorageId on insert and Entity Framework reads
            // it back, so a value set before saving is not stored.
            this.Property(x => x.StorageId).HasColumnName(q.yx(544655812)).HasColumnType(GetDbType(q.yx(544635132))).IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            this.Property(x => x.HostId).HasColumnName(q.yx(544607637)).HasColumnType(GetDbType(q.yx(544635132))).IsRequired();
            // With Required and a 150-character limit, a null Name or a longer string fails Entity
            // Framework validation when saving.
            this.Property(x => x.Name).HasColumnName(q.yx(544606302)).HasColumnType(GetDbType(q.yx(544634934))).IsRequired().HasMaxLength(150);
            this.Property(x => x.Description).HasColumnName(q.yx(544606211)).HasColumnType(GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(150);
            this.Property(x => x.PhysicalSize).HasColumnName(q.yx(544656866)).HasColumnType(GetDbType(q.yx(544635798))).IsOptional();
            this.Property(x => x.PhysicalUtilization).HasColumnName(q.yx(544656887)).HasColumnType(GetDbType(q.yx(544635798))).IsOptional();
            this.Property(x => x.Type).HasColumnName(q.yx(544606881)).HasColumnType(GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(15);
            this.Property(x => x.ContentType).HasColumnName(q.yx(544656657)).HasColumnType(GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(15);
            this.Property(x => x.Clustered).HasColumnName(q.yx(544656675)).HasColumnType(GetDbType(q.yx(544634903))).IsOptional();
            this.Property(x => x.IsToolsStorage).HasColumnName(q.yx(544656691)).HasColumnType(GetDbType(q.yx(544634903))).IsOptional();
            this.Property(x => x.LocalCache).HasColumnName(q.yx(544656710)).HasColumnType(GetDbType(q.yx(544634903))).IsOptional();
            this.Property(x => x.Shared).HasColumnName(q.yx(544656729)).HasColumnType(GetDbType(q.yx(544634903))).IsOptional();
            this.Property(x => x.Tags).HasColumnName(q.yx(544613130)).HasColumnType(GetDbType(q.yx(544634934))).IsOptional().HasMaxLength(300);
            this.Property(x => x.VirtualAllocation).HasColumnName(q.yx(544656740)).HasColumnType(GetDbType(q.yx(544635798))).IsOptional();
            // Only the collection side is declared here, so the foreign key and inverse navigation
            // follow Entity Framework conventions.
            this.HasMany(x => x.PhysicalBlockDevices);
            this.HasMany(x => x.VirtualDiskImages);
            // HostUuids and StorageRef get no columns, so they are never read from or written to
            // the table and keep whatever value the object holds in memory.
            this.Ignore(x => x.HostUuids);
            this.Ignore(x => x.StorageRef);
        }
    }
}
