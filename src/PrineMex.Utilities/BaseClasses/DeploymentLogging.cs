namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// One deployment log entry: the package, the target and how far the deployment got.
    /// </summary>
    public class DeploymentLogging
    {
        public int AssetID { get; set; }

        public int PackageID { get; set; }

        public int PackageScheduleID { get; set; }

        public int TypeID { get; set; }

        public int LastStepID { get; set; }

        public int Errorcode { get; set; }

        public string Errormessage { get; set; }

        public bool Success { get; set; }

        public string Servername { get; set; }

        public string Ipaddress { get; set; }

        /// <summary>Ties the log rows of one deployment together.</summary>
        public string Guid { get; set; }

        public string Version { get; set; }

        public bool IsVisible { get; set; }

        public string Executor { get; set; }

        public string ScheduleName { get; set; }

        public string Destination { get; set; }

        /// <summary>Whether the deployer was found running on the target.</summary>
        public bool DeployerPresent { get; set; }

        /// <summary>The ExecutionMode as its number.</summary>
        public int RunMode { get; set; }
    }
}
