using System;

namespace LS.Models.Helpdesk
{
    /// <summary>
    /// A helpdesk report (HD_Queries with hd = 1): the name of the stored query it runs.
    /// </summary>
    [Serializable]
    public class HDReport : CachedModel
    {
        public int ReportID { get; set; }
        public string ReportName { get; set; }

        public HDReport Clone()
        {
            return (HDReport)CloneModel();
        }
    }
}
