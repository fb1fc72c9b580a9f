/*
 * Holds the asset journal's total size and row count. The repository sends TotalSize as the size
 * in megabytes.
 */
namespace PrineMex.Status.Data.Domain
{
    public class JournalSizeRowCount
    {
        public decimal TotalSize { get; set; }

        public int RowsCount { get; set; }
    }
}
