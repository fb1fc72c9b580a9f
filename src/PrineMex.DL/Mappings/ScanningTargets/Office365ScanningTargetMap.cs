/*
 * Maps Office365ScanningTarget entities onto the tblSSOffice365 table for Entity Framework,
 * setting the key, column names, SQL types, nullability and string lengths, plus a required link
 * to a scan schedule. All configuration runs in the constructor, so a new instance is complete as
 * soon as it is built.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.DL.Mappings.ScanningTargets
{
    public class Office365ScanningTargetMap : EntityTypeConfiguration<Office365ScanningTarget>
    {
        /// <summary>
        /// Falls back to the "tecit" schema when no schema is given.
        /// </summary>
        public Office365ScanningTargetMap() : this("tecit")
        {
        }

        /// <summary>
        /// The schema argument only affects ToTable; every column setting is the same whatever
        /// schema is passed.
        /// </summary>
        public Office365ScanningTargetMap(string schema)
        {
	        // Primary Key
	        HasKey(t => t.Id);

            // Properties
	        this.Property(t => t.Id)
		        .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity)
                .HasColumnName(@"Id")
		        .HasColumnType("int");

	        this.Property(t => t.Enabled)
                .IsRequired()
                .HasColumnName(@"Enabled")
		        .HasColumnType("bit");

	        this.Property(t => t.LastScanned)
                .IsOptional()
                .HasColumnName(@"LastScanned")
		        .HasColumnType("datetime2");

	        this.Property(t => t.ScanNow)
                .IsRequired()
                .HasColumnName(@"ScanNow")
		        .HasColumnType("bit");

	        this.Property(t => t.ErrorText)
                .IsOptional()
                .HasMaxLength(500)
                .HasColumnName(@"ErrorText")
		        .HasColumnType("nvarchar");

	        this.Property(t => t.ServerName)
                .IsOptional()
                .HasMaxLength(60)
                .HasColumnName(@"ServerName")
		        .HasColumnType("nvarchar");

	        // The property name differs from its column, SchedID; this is the foreign key for the
	        // ScanSchedule relationship configured below.
	        this.Property(t => t.ScheduleId)
		        .IsRequired()
                .HasColumnName(@"SchedID")
		        .HasColumnType("int");

	        this.Property(t => t.Description)
                .IsOptional()
                .HasMaxLength(1000)
                .HasColumnName(@"Description")
		        .HasColumnType("nvarchar");

            this.Property(t => t.CloudId)
             .IsOptional()
             .HasMaxLength(128)
             .HasColumnName(@"CloudId")
             .HasColumnType("nvarchar");

            // Table & Column Mappings
            this.ToTable(@"tblSSOffice365", schema);
		    // WithMany with no argument gives the schedule no collection of targets, and
		    // HasRequired makes ScheduleId non-nullable.
		    this.HasRequired(t => t.ScanSchedule)
			    .WithMany()
			    .HasForeignKey(t => t.ScheduleId);
            // Ignore
            this.Ignore(t => t.LastUpdate);
        }
    }
}
