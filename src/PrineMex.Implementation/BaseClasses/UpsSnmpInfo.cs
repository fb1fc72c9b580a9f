using System.Data;

namespace PrineMex.BaseClasses
{
    /// <summary>
    /// What a UPS reports over the UPS MIB, saved to tblUps.
    /// </summary>
    public class UpsSnmpInfo
    {
        public string Manufacturer { get; set; }

        public string Model { get; set; }

        public string SoftwareVersion { get; set; }

        public string AgentVersion { get; set; }

        public string Name { get; set; }

        /// <summary>upsBatteryStatus: 1 unknown, 2 normal, 3 low, 4 depleted.</summary>
        public string BatteryStatus { get; set; }

        public string MinutesRemaining { get; set; }

        /// <summary>Percent.</summary>
        public string ChargeRemaining { get; set; }

        /// <summary>upsOutputSource: 3 normal, 5 battery, 4 bypass...</summary>
        public string OutputSource { get; set; }

        /// <summary>
        /// Writes the values into the tblUps row, each into the column of the same name where the
        /// table has it; values not read are stored as NULL.
        /// </summary>
        public void FillDataRow(DataRow row)
        {
            Set(row, nameof(Manufacturer), Manufacturer);
            Set(row, nameof(Model), Model);
            Set(row, nameof(SoftwareVersion), SoftwareVersion);
            Set(row, nameof(AgentVersion), AgentVersion);
            Set(row, nameof(Name), Name);
            Set(row, nameof(BatteryStatus), BatteryStatus);
            Set(row, nameof(MinutesRemaining), MinutesRemaining);
            Set(row, nameof(ChargeRemaining), ChargeRemaining);
            Set(row, nameof(OutputSource), OutputSource);
        }

        private static void Set(DataRow row, string column, string value)
        {
            if (row.Table.Columns.Contains(column))
            {
                row[column] = value == null ? (object)System.DBNull.Value : value;
            }
        }
    }
}
