/*
 * Pairs a database size figure with the amount still available.
 */
namespace PrineMex.Status.Data.Domain
{
    public class QueryableDatabaseInfo
    {
        public int Size { get; set; }

        public int Available { get; set; }
    }
}
