namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// One condition of an event log alert: which field, how it compares and with what.
    /// </summary>
    public class EventAlertFilter
    {
        public int Compare { get; set; }

        public string Comparevalue { get; set; }

        public int TheOperator { get; set; }
    }
}
