using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.DAL;
using LS.Enums;
using LS.Extensions;
using LS.Models;
using LS.Models.PerformanceCounters;

namespace LS.Controllers
{
    /// <summary>
    /// The performance charts of an asset (memory, disks, network) from the performance counter
    /// scans of the scanning service.
    /// </summary>
    public class PerformanceController
    {
        // The service stores each value under its own metric flag
        // (PrineMex.Domain.PerformanceCounters.PerformanceMetrics); a chart shows the flags below.
        private static readonly Dictionary<PerformanceMetricType, long[]> ServiceMetrics = new Dictionary<PerformanceMetricType, long[]>
        {
            { PerformanceMetricType.UsedMemory, new[] { 1L << 3 } },
            { PerformanceMetricType.DiskUsage, new[] { 1L << 11 } },
            { PerformanceMetricType.FileTransfers, new[] { 1L << 10 } },
            { PerformanceMetricType.FileTransfersIn, new[] { 1L << 8 } },
            { PerformanceMetricType.FileTransfersOut, new[] { 1L << 12 } },
            { PerformanceMetricType.NetworkActivity, new[] { 1L << 15, 1L << 18 } },
            { PerformanceMetricType.PacketsReceived, new[] { 1L << 13, 1L << 16 } },
            { PerformanceMetricType.PacketsSent, new[] { 1L << 14, 1L << 17 } }
        };

        private const string Total = "Total";

        private readonly PerformanceCounterRepository _repository;

        public PerformanceController(PerformanceCounterRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// A metric with the unit of its values.
        /// </summary>
        public static PerformanceMetric GetPerformanceMetric(PerformanceMetricType metricType)
        {
            string unit;
            switch (metricType)
            {
                case PerformanceMetricType.UsedMemory:
                case PerformanceMetricType.DiskUsage:
                    unit = "%";
                    break;
                case PerformanceMetricType.FileTransfers:
                case PerformanceMetricType.FileTransfersIn:
                case PerformanceMetricType.FileTransfersOut:
                    unit = "/s";
                    break;
                default:
                    unit = "bytes/s";
                    break;
            }
            return new PerformanceMetric { Type = metricType, Name = metricType.GetDescription(), Unit = unit };
        }

        /// <summary>
        /// The charts of the given metrics over the last hours.
        /// </summary>
        public Dictionary<PerformanceMetricType, PerformanceChart> GetPerformanceMetricChartsData(int assetId, List<PerformanceMetricType> metricTypes, int hours)
        {
            DateTime now = DateTime.UtcNow;
            DateTime since = now.AddHours(-hours);
            List<long> serviceMetrics = metricTypes.Where(ServiceMetrics.ContainsKey).SelectMany(x => ServiceMetrics[x]).Distinct().ToList();
            List<DataRow> rows = serviceMetrics.Count == 0
                ? new List<DataRow>()
                : _repository.GetScanMetrics(assetId, since, serviceMetrics).Rows.Cast<DataRow>().ToList();
            var charts = new Dictionary<PerformanceMetricType, PerformanceChart>();
            foreach (PerformanceMetricType metricType in metricTypes)
            {
                long[] flags = ServiceMetrics.ContainsKey(metricType) ? ServiceMetrics[metricType] : new long[0];
                charts[metricType] = ToChart(metricType, hours, since, now, rows.Where(row => flags.Contains(row.Value<long>("Metric"))));
            }
            return charts;
        }

        public PerformanceChart GetPerformanceMetricChartData(int assetId, PerformanceMetricType metricType, int hours)
        {
            return GetPerformanceMetricChartsData(assetId, new List<PerformanceMetricType> { metricType }, hours)[metricType];
        }

        /// <summary>
        /// The menu of the asset's performance pages; the page requested is marked active.
        /// </summary>
        public List<AssetMenuItem> GetMenuItems(int assetId)
        {
            string current = HttpContext.Current == null ? "" : HttpContext.Current.Request.Path;
            var pages = new[]
            {
                new[] { "Memory", "Memory.aspx", "memory.png" },
                new[] { "Disks", "Disks.aspx", "diskpartition.png" },
                new[] { "Network", "Network.aspx", "network.png" }
            };
            return pages.Select(page => new AssetMenuItem
            {
                Title = page[0],
                Link = General.PathPrefix() + "Asset/Performance/" + page[1] + "?AssetID=" + assetId,
                Image = page[2],
                Classname = current.EndsWith("/Performance/" + page[1], StringComparison.OrdinalIgnoreCase) ? "active" : ""
            }).ToList();
        }

        private static PerformanceChart ToChart(PerformanceMetricType metricType, int hours, DateTime since, DateTime now, IEnumerable<DataRow> rows)
        {
            var chart = new PerformanceChart();
            chart.Settings.ChartName = metricType.GetDescription();
            chart.Settings.ChartInterval = hours;
            chart.Settings.ChartStartDateTime = since;
            chart.Settings.ReferenceDate = now;
            foreach (IGrouping<string, DataRow> series in rows.GroupBy(row => row.Value<string>("Identifier") ?? Total))
            {
                var chartSeries = new PerformanceChartSeries { Name = series.Key };
                chartSeries.Scans = series.Select(row => new PerformanceChartPoint { Date = row.Value<DateTime>("ScanDateTime"), Value = row.Value<double>("Value") }).ToList();
                chart.Scans.Add(chartSeries);
                List<double> values = chartSeries.Scans.Select(x => x.Value).OrderBy(x => x).ToList();
                chart.Statistics[series.Key] = new PerformanceStatistics
                {
                    Minimum = values.First(),
                    Maximum = values.Last(),
                    Percentile95 = values[Math.Max(0, (int)Math.Ceiling(values.Count * 0.95) - 1)]
                };
            }
            return chart;
        }
    }
}
