using System;
using LS.Enums;

namespace LS.Models
{
    /// <summary>
    /// An update installation on a scanning server (dbo.AutoUpdateHistory).
    /// </summary>
    public class AutoUpdateHistory
    {
        public int Id { get; set; }
        public string Version { get; set; }
        public string PreviousVersion { get; set; }
        public string Description { get; set; }
        public string ScanServer { get; set; }
        public AutoUpdateStatus Status { get; set; }
        public DateTime? Date { get; set; }
        public string FeedbackMessage { get; set; }

        public string StatusText
        {
            get
            {
                switch (Status)
                {
                    case AutoUpdateStatus.Successful:
                        return "Successful";
                    case AutoUpdateStatus.Failed:
                        return "Failed" + (string.IsNullOrEmpty(FeedbackMessage) ? "" : ": " + FeedbackMessage);
                    case AutoUpdateStatus.PendingManualInstallation:
                        return "Pending manual installation";
                    case AutoUpdateStatus.Updating:
                        return "Updating";
                    case AutoUpdateStatus.Downloading:
                        return "Downloading";
                    case AutoUpdateStatus.ValidatingForInstallation:
                        return "Validating";
                    case AutoUpdateStatus.ReadyForDownload:
                        return "Ready for download";
                    default:
                        return "Pending download";
                }
            }
        }

        public string DateInUserFormat
        {
            get { return Date == null ? "" : Date.Value.ToString(User.Current().DateFormat + " HH:mm"); }
        }
    }
}
