using System.Collections.Generic;
using System.Linq;
using LS.IDAL;
using LS.Models;

namespace LS.Controllers
{
    public class ReportController
    {
        private readonly IReportRepository _repository;

        public ReportController(IReportRepository repository)
        {
            _repository = repository;
        }

        public List<Report> GetReportsWithAssets()
        {
            return ModelLoader.Load<Report>(_repository.GetReportsWithAssets());
        }

        /// <summary>
        /// The report with this view name, or null.
        /// </summary>
        public Report GetReport(string reportQuery)
        {
            return ModelLoader.Load<Report>(_repository.GetReport(reportQuery)).FirstOrDefault();
        }
    }
}
