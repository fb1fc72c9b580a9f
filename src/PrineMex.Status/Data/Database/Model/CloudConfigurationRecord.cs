/*
 * Maps rows of the dbo.TsysCloudConfiguration table, each holding an install key and a client key
 * under an integer id.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.Status.Data.Database.Model
{
    [Table("TsysCloudConfiguration", Schema = "dbo")]
    public class CloudConfigurationRecord
    {
        [Key]
        public int CloudConfigurationId { get; set; }

        public string InstallKey { get; set; }

        public string ClientKey { get; set; }
    }
}
