using System;

namespace LS.Models
{
    /// <summary>
    /// A scan server whose service reports a problem, as listed in the page header.
    /// </summary>
    [Serializable]
    public class ScanServerError
    {
        public string Servername { get; set; }
        public string Description { get; set; }
        public string Icon { get; set; }
        public string Url { get; set; }
    }
}
