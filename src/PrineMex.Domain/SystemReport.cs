using System;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by SystemReportMap.
    /// </summary>
    public class SystemReport
    {
        public string Reportquery { get; set; }

        public string Reporttitle { get; set; }

        public string ChangedBy { get; set; }

        public DateTime? LastChanged { get; set; }

        public DateTime? Created { get; set; }

        public string CreatedBy { get; set; }
    }
}
