using System.Collections.Generic;

namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// Printer details read from a network printer: name, status, page counters and toners.
    /// </summary>
    public class Printer
    {
        public string PrinterName { get; set; } = string.Empty;

        public string Serialnumber { get; set; } = string.Empty;

        public string PrinterStatus { get; set; } = string.Empty;

        public string PrintedPages { get; set; } = string.Empty;

        public string PrintedColorPages { get; set; } = string.Empty;

        public string PrintedMonoPages { get; set; } = string.Empty;

        public List<Toner> Toners { get; set; } = new List<Toner>();

        /// <summary>
        /// One toner or ink supply; Color stays null for a supply without a color name.
        /// </summary>
        public class Toner
        {
            public string Number { get; set; }

            public string Name { get; set; }

            public string Color { get; set; }

            public string ColorNr { get; set; }

            public int MaximumTonerLevel { get; set; }

            public int RemainingTonerLevel { get; set; }
        }
    }
}
