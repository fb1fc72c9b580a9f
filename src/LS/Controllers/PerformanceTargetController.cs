using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.DAL;
using LS.Enums;
using LS.Extensions;
using LS.Models;
using LS.Models.PerformanceCounters;

namespace LS.Controllers
{
    /// <summary>
    /// The performance scanning targets: list, read, add, change, switch on or off and remove.
    /// </summary>
    public class PerformanceTargetController
    {
        private static readonly PerformanceMetricType[] MetricGroups = { PerformanceMetricType.SnmpPing, PerformanceMetricType.Wmi, PerformanceMetricType.Port, PerformanceMetricType.Performance };

        private readonly PerformanceTargetRepository _repository;

        public PerformanceTargetController(PerformanceTargetRepository repository)
        {
            _repository = repository;
        }

        public List<PerformanceTarget> GetPerformanceTargets()
        {
            return _repository.GetTargets().Rows.Cast<DataRow>().Select(ToTarget).ToList();
        }

        /// <summary>
        /// The target with its chosen assets; null when there is none with this id.
        /// </summary>
        public PerformanceTarget GetPerformanceTarget(int id)
        {
            DataTable data = _repository.GetTarget(id);
            if (data.Rows.Count == 0)
            {
                return null;
            }
            PerformanceTarget target = ToTarget(data.Rows[0]);
            target.Assets = ModelLoader.Load<Asset>(_repository.GetTargetAssets(id));
            return target;
        }

        public List<PerformanceTargetScan> GetPerformanceTargetScans(int id)
        {
            return ModelLoader.Load<PerformanceTargetScan>(_repository.GetTargetScans(id));
        }

        public void AddPerformanceTarget(PerformanceTarget target)
        {
            target.Id = _repository.InsertTarget(target.Name, target.Interval, (int)target.TargetGroupType, target.ReportQuery, target.AssetGroupId, target.Enabled, target.Metrics);
            _repository.SetTargetAssets(target.Id, target.Assets.Select(a => a.AssetId));
        }

        public void UpdatePerformanceTarget(PerformanceTarget target)
        {
            _repository.UpdateTarget(target.Id, target.Name, target.Interval, (int)target.TargetGroupType, target.ReportQuery, target.AssetGroupId, target.Metrics);
            _repository.SetTargetAssets(target.Id, target.Assets.Select(a => a.AssetId));
        }

        public void RemovePerformanceTarget(int id)
        {
            _repository.DeleteTarget(id);
        }

        public void TogglePerformanceTarget(int id, bool enabled)
        {
            _repository.SetEnabled(id, enabled);
        }

        public void UpdatePerformanceTargetName(int id, string name)
        {
            _repository.SetName(id, name);
        }

        private static PerformanceTarget ToTarget(DataRow row)
        {
            var target = new PerformanceTarget
            {
                Id = row.Value<int>("Id"),
                Name = row.Value<string>("Name"),
                Interval = row.Value<int>("IntervalInMinutes"),
                TargetGroupType = row.Value<TargetGroupType>("TargetGroupType"),
                ReportQuery = row.Value<string>("ReportQuery"),
                AssetGroupId = row.Value<int?>("AssetGroupId"),
                Enabled = row.Value<bool>("Enabled"),
                Metrics = (int)row.Value<long>("Metrics")
            };
            if (target.AssetGroupId != null)
            {
                target.AssetGroup = new AssetGroup { AssetGroupId = target.AssetGroupId.Value, Name = row.Value<string>("GroupName") };
            }
            if (!string.IsNullOrEmpty(target.ReportQuery))
            {
                target.Report = new Report { Reportquery = target.ReportQuery, ReportTitle = row.Value<string>("Reporttitle") };
            }
            var metrics = (PerformanceMetricType)target.Metrics;
            target.MetricsText = string.Join(", ", MetricGroups.Where(m => metrics.HasFlag(m)).Select(m => m.GetDescription()).OrderBy(x => x));
            return target;
        }
    }
}
