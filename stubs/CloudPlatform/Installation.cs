// Cloud platform stand-in: one installation linked with the cloud platform.
using System;
using System.Collections.Generic;

namespace CloudPlatform
{
    /// <summary>
    /// An installation as the platform keeps it: its site, the client credentials it was given when it was
    /// linked, its sync state (a CloudConfigurationStatus name, as the service parses it) and its queue.
    /// </summary>
    public class Installation
    {
        public Guid InstallKey { get; set; }
        public Guid SiteId { get; set; }
        public string SiteName { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string ScanningServer { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string State { get; set; }
        public string Fqdn { get; set; }
        public Guid? PushId { get; set; }
        public DateTime Created { get; set; }
        public string QueueUrl { get; set; }
        public List<string> Results { get; } = new List<string>();
    }
}
