using System.Collections.Generic;
using LS.Enums;

namespace LS.Models.ViewModels
{
    /// <summary>
    /// The prerequisites check of a scan server for a job (Type): the server to check, the
    /// server that does the job now (empty when none), whether an opt-in must be confirmed first
    /// and the checks that are run.
    /// </summary>
    public class PrerequisitesCheckViewModel
    {
        public PrerequisitesCheckViewModel()
        {
            PrerequisitesList = new List<PrerequisiteObject>();
            CurrentServer = "";
            ServerName = "";
        }

        public PrerequisitesType Type { get; set; }
        public string ServerName { get; set; }
        public string CurrentServer { get; set; }
        public bool HasPreCheck { get; set; }
        public List<PrerequisiteObject> PrerequisitesList { get; set; }
    }
}
