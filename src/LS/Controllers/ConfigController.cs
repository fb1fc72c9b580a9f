using System.Data;
using LS.DAL;

namespace LS.Controllers
{
    public class ConfigController
    {
        private readonly ConfigRepository _repository;

        public ConfigController(ConfigRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// The installation's settings row, or null when tsysconfig is empty.
        /// </summary>
        public DataRow GetConfig()
        {
            DataTable config = _repository.GetConfig();
            return config.Rows.Count == 0 ? null : config.Rows[0];
        }
    }
}
