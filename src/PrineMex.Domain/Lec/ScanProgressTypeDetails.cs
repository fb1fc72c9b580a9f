namespace PrineMex.Domain.Lec
{
    /// <summary>
    /// The scan stage of a queue record, read from its stored ScanType number.
    /// </summary>
    public class ScanProgressTypeDetails
    {
        public ScanProgressTypeDetails(ScanProgressType scanProgressType)
        {
            this.ScanProgressType = scanProgressType;
        }

        public ScanProgressType ScanProgressType { get; }
    }
}
