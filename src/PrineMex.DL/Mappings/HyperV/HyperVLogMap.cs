/*
 * Maps the HyperVLog entity to the HyperVLogs table for Entity Framework: an identity key, the
 * event fields, a required message link, and up to four optional links to hosts and a guest. As in
 * the guest map, the parameterless constructor hands the default schema to the schema-taking one,
 * which does all the configuration.
 */
namespace PrineMex.DL.Mappings.HyperV
{
    using Domain;
    using Domain.Enums;
    using Domain.HyperV;
    using System;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;

    public class HyperVLogMap : LsEntityTypeConfiguration<HyperVLog>
    {
        /// <summary>
        /// Uses the "Ralvorix" schema unless a schema is passed in.
        /// </summary>
        public HyperVLogMap()
            : this("Ralvorix")
        {
        }

        public HyperVLogMap(string schema)
        {
            ToTable("HyperVLogs", schema);

            // Primary Key
            HasKey(p => p.Id);

            // Properties
            Property(p => p.Id)
                .HasColumnName("Id")
                .HasColumnType(GetDbType(typeof(Int32)))
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Action is the only nullable scalar column here, so every other event field must have
            // a value when a row is inserted.
            Property(p => p.Action)
                .HasColumnName("Action")
                .HasColumnType(GetDbType(typeof(Int32)))
                .IsOptional();
            Property(p => p.EventTimeCreated)
                .HasColumnName("EventTimeCreated")
                .HasColumnType(GetDbType(typeof(DateTime)))
                .IsRequired();
            Property(p => p.EventId)
                .HasColumnName("EventId")
                .HasColumnType(GetDbType(typeof(Int32)))
                .IsRequired();
            Property(p => p.EventLevelId)
                .HasColumnName("EventLevelId")
                .HasColumnType(GetDbType(typeof(Int32)))
                .IsRequired();
            Property(p => p.LastChanged)
                .HasColumnName("LastChanged")
                .HasColumnType(GetDbType(typeof(DateTime)))
                .IsRequired();

            // Foreign Keys
            HasRequired(p => p.NtlogMessage).WithMany().HasForeignKey(p => p.EventMessageId);
            // The scanned, source and destination hosts each use their own nullable foreign key
            // column, so a log row can point at up to three different hosts, or at none.
            HasOptional(p => p.HyperVHostScanned).WithMany().HasForeignKey(p => p.HyperVHostScannedId);
            HasOptional(p => p.HyperVHostSource).WithMany().HasForeignKey(p => p.HyperVHostSourceId);
            HasOptional(p => p.HyperVHostDestination).WithMany().HasForeignKey(p => p.HyperVHostDestinationId);
            // The guest link is optional too, so a log can be saved without HyperVGuestId, and
            // EventMessageId is the only foreign key that must be set.
            HasOptional(p => p.HyperVGuest).WithMany().HasForeignKey(p => p.HyperVGuestId);
        }
    }
}
