using System.Data;

namespace LS.DAL
{
    /// <summary>
    /// Reads the installation's settings row (tsysconfig).
    /// </summary>
    public class ConfigRepository
    {
        public DataTable GetConfig()
        {
            return DB.ExecuteDataset("SELECT * FROM tsysconfig");
        }
    }
}
