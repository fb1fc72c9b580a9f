namespace PrineMex.Domain.Lec
{
    /// <summary>
    /// The current size of the database and the most it may grow to, in MB.
    /// </summary>
    public class DbSizeInfo
    {
        public decimal CurrentSizeInMb { get; set; }

        public decimal MaxSizeInMb { get; set; }
    }
}
