namespace PrineMex.Domain.Lec
{
    /// <summary>
    /// The row count of a table and the space it takes, in MB.
    /// </summary>
    public class TableSize
    {
        public int RowCount { get; set; }

        public decimal SizeInMb { get; set; }
    }
}
