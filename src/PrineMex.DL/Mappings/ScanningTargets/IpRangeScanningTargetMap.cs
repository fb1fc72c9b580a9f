/*
 * Maps the IpRangeScanningTarget domain type onto the tblScanningTargets table with Entity
 * Framework 6 code-first configuration. The parameterless constructor passes "dbo" to the schema
 * constructor, which does all the work. It leaves two in-memory properties unmapped and names and
 * types each stored column. It also stores the ScanSchedule members as columns of the same row,
 * and sets up a required link to a scanning server and an optional one-to-many link to OID
 * targets.
 */
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain.ScanningTargets;
using PrineMex.Domain.Oid;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings.ScanningTargets
{
    public class IpRangeScanningTargetMap : EntityTypeConfiguration<IpRangeScanningTarget>
    {
        #region public constructors

        /// <summary>
        /// default constructor, uses default of "dbo"
        /// </summary>
        public IpRangeScanningTargetMap() : this("dbo")
        { }

        /// <summary>
        /// Constructor that allows for custom schema
        /// </summary>
        /// <param name="schema"></param>
        public IpRangeScanningTargetMap(string schema)
        {
            // Every column configured below is in this one table, and the schema argument only
            // changes its qualifier; for example, new IpRangeScanningTargetMap("audit") maps to
            // audit.tblScanningTargets.
            this.ToTable("tblScanningTargets", schema);

            //don't include last scan time
            this.Ignore(e => e.LastScanned);
            // Ignored properties are neither read nor written, so any ErrorText value is lost once
            // an entity is saved and loaded again.
            this.Ignore(e => e.ErrorText);
            // Primary Key
            this.HasKey(t => t.Id);
            // With the Identity option the database assigns IPTargetId on insert and EF reads it
            // back after saving, so an Id set on a new entity is not stored.
            this.Property(t => t.Id)
                .HasColumnName("IPTargetId")
                .IsRequired()
                .HasColumnType("int")
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            
            this.Property(t => t.Ipstart).HasColumnName("IPStart").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(50);
            this.Property(t => t.Ipend).HasColumnName("IPEnd").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(50);

            this.Property(t => t.Enabled).HasColumnName("Enabled").IsRequired().HasColumnType("bit");
            this.Property(t => t.PingTimeout).HasColumnName("PingTimeout").IsRequired().HasColumnType("int");
            this.Property(t => t.IpIgnoreWindows).HasColumnName("IPiWindows").IsRequired().HasColumnType("bit");
            this.Property(t => t.DontPing).HasColumnName("DontPingTarget").IsRequired().HasColumnType("bit");
            #region ScanSchedule
            // Mapping ScanSchedule members by path stores the schedule as a complex type in this
            // row: each DayN bit pairs with the TimeN datetime column mapped below it.
            this.Property(t => t.ScanSchedule.Day1).HasColumnName("Day1").IsRequired().HasColumnType("bit");
            this.Property(t => t.ScanSchedule.Day2).HasColumnName("Day2").IsRequired().HasColumnType("bit");
            this.Property(t => t.ScanSchedule.Day3).HasColumnName("Day3").IsRequired().HasColumnType("bit");
            this.Property(t => t.ScanSchedule.Day4).HasColumnName("Day4").IsRequired().HasColumnType("bit");
            this.Property(t => t.ScanSchedule.Day5).HasColumnName("Day5").IsRequired().HasColumnType("bit");
            this.Property(t => t.ScanSchedule.Day6).HasColumnName("Day6").IsRequired().HasColumnType("bit");
            this.Property(t => t.ScanSchedule.Day7).HasColumnName("Day7").IsRequired().HasColumnType("bit");
            this.Property(t => t.ScanSchedule.Day1Time).HasColumnName("Time1").IsRequired().HasColumnType("datetime");
            this.Property(t => t.ScanSchedule.Day2Time).HasColumnName("Time2").IsRequired().HasColumnType("datetime");
            this.Property(t => t.ScanSchedule.Day3Time).HasColumnName("Time3").IsRequired().HasColumnType("datetime");
            this.Property(t => t.ScanSchedule.Day4Time).HasColumnName("Time4").IsRequired().HasColumnType("datetime");
            this.Property(t => t.ScanSchedule.Day5Time).HasColumnName("Time5").IsRequired().HasColumnType("datetime");
            this.Property(t => t.ScanSchedule.Day6Time).HasColumnName("Time6").IsRequired().HasColumnType("datetime");
            this.Property(t => t.ScanSchedule.Day7Time).HasColumnName("Time7").IsRequired().HasColumnType("datetime");
            #endregion
            // LastIPscan is a nullable datetime column, so a target that has never been scanned
            // can keep it null; it is separate from the ignored LastScanned property.
            this.Property(t => t.LastIPscan).HasColumnName("LastIPScan").IsOptional().HasColumnType("datetime");
            this.Property(t => t.NoSsh).HasColumnName("NoSsh").IsRequired().HasColumnType("bit");

            //ScanSchedule
            this.Property(t => t.ScanSchedule.Recurring).HasColumnName("Recurring").IsRequired().HasColumnType("bit");
            this.Property(t => t.ScanSchedule.Minutes).HasColumnName("Minutes").IsRequired().HasColumnType("bit");
            this.Property(t => t.ScanSchedule.Waittime).HasColumnName("WaitTime").IsRequired().HasColumnType("int");

            //others
            this.Property(t => t.SshPort).HasColumnName("SSHPort").IsOptional().HasColumnType("int");
            this.Property(t => t.SavePingedIp).HasColumnName("SavePingedIP").IsRequired().HasColumnType("bit");
            this.Property(t => t.IpIgnoreKnownWindows).HasColumnName("IPIgnoreKnownWindows").IsRequired().HasColumnType("bit");
            this.Property(t => t.Description).HasColumnName("Description").IsOptional().HasColumnType("nvarchar").HasMaxLength(1000);
            this.Property(t => t.SipPort).HasColumnName("SipPort").IsRequired().HasColumnType("int");

            this.Property(t => t.ScanNow).HasColumnName("ScanNow").IsRequired().HasColumnType("bit");
            // CloudId is stored under the column name CloudAgentId, which is nullable and allows
            // up to 128 Unicode characters.
            this.Property(t => t.CloudId).HasColumnName("CloudAgentId").IsOptional().HasColumnType("nvarchar").HasMaxLength(128);

            // Each target needs a ScanningServer, referenced through the ServerName foreign key.
            // WithMany() with no argument means the server type has no collection of its targets.
            this.HasRequired(t => t.ScanningServer).WithMany().HasForeignKey(t => t.ServerName);
            // Each OID target may belong to at most one range through IprangeId, and a null
            // IprangeId leaves it with no range.
            this.HasMany(t => t.OidTargets).WithOptional(t => t.IpRangeScanningTarget).HasForeignKey(t => t.IprangeId);
        }

        #endregion

    }
}
