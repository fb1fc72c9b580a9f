using System;
using LS.Enums;

namespace LS.Models
{
    /// <summary>
    /// An update the fetcher server downloaded and that servers can install (dbo.AutoUpdate),
    /// and, in the history list, an installation of an update on a server
    /// (dbo.AutoUpdateHistory).
    /// </summary>
    public class AutoUpdate
    {
        public int Id { get; set; }
        public string Version { get; set; }
        public string Description { get; set; }
        public int Severity { get; set; }
        public bool IsManualInstallationRequired { get; set; }
        public string ScanServer { get; set; }
        public AutoUpdateStatus Status { get; set; }
        public DateTime? Date { get; set; }

        public string StatusText
        {
            get { return IsManualInstallationRequired ? "Manual installation required" : (Severity > 0 ? "Critical" : "Non-critical"); }
        }

        public string DateInUserFormat
        {
            get { return Date == null ? "" : Date.Value.ToString(User.Current().DateFormat + " HH:mm"); }
        }
    }
}
