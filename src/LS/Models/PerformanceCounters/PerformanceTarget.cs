using System.Collections.Generic;
using LS.Enums;
using LS.Extensions;

namespace LS.Models.PerformanceCounters
{
    /// <summary>
    /// A performance scanning target (dbo.PerformanceCounterTarget): which assets to scan (chosen
    /// assets, an asset group or a report), how often (Interval, minutes) and which metric
    /// groups (Metrics, a PerformanceMetricType mask).
    /// </summary>
    public class PerformanceTarget
    {
        public PerformanceTarget()
        {
            Name = "";
            Interval = 60;
            Enabled = true;
            TargetGroupType = TargetGroupType.Asset;
            Assets = new List<Asset>();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public int Interval { get; set; }
        public TargetGroupType TargetGroupType { get; set; }
        public string ReportQuery { get; set; }
        public int? AssetGroupId { get; set; }
        public bool Enabled { get; set; }
        public int Metrics { get; set; }
        public List<Asset> Assets { get; set; }
        public AssetGroup AssetGroup { get; set; }
        public Report Report { get; set; }
        public string MetricsText { get; set; }

        public string TargetGroupTypeText
        {
            get { return TargetGroupType.GetDescription(); }
        }

        /// <summary>
        /// The asset group's or report's name; empty for chosen assets.
        /// </summary>
        public string TargetGroupText
        {
            get
            {
                switch (TargetGroupType)
                {
                    case TargetGroupType.AssetGroup:
                    case TargetGroupType.DynamicAssetGroup:
                        return AssetGroup == null ? "" : AssetGroup.Name;
                    case TargetGroupType.Report:
                        return Report == null ? ReportQuery ?? "" : Report.ReportTitle;
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// The interval as text, e.g. "1h 30m".
        /// </summary>
        public string IntervalText
        {
            get
            {
                int hours = Interval / 60;
                int minutes = Interval % 60;
                return (hours > 0 ? hours + "h " : "") + minutes + "m";
            }
        }
    }
}
