/*
 * Maps one row of dbo.tsysCurrentScans, a queued or running scan job. Each row names a target, the
 * scan server handling it, a priority flag, a progress state and an IP address.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.Status.Data.Database.Model
{
    [Table("tsysCurrentScans", Schema = "dbo")]
    public class ScanningQueueDatabaseRecord
    {
        /// <summary>
        /// The database generates ScanID on insert, so new records leave Id unset.
        /// </summary>
        [Column("ScanID")]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public long Id { get; set; }

        [Column("target")]
        [Required]
        [MaxLength(150)]
        public string Target { get; set; }

        /// <summary>
        /// Name of the scanner handling this job
        /// </summary>
        [Column("Scanserver")]
        [Required]
        [MaxLength(60)]
        public string ScanServer { get; set; }

        [Column("Priority")]
        public bool Priority { get; set; }

        /// <summary>
        /// Stored as the enum's integer value, so InIPQueue is written as 3.
        /// </summary>
        [Column("ScanType")]
        public ScanProgressType ScanType { get; set; }

        [Column("IPaddress")]
        public string IpAddress { get; set; }

    }
}
