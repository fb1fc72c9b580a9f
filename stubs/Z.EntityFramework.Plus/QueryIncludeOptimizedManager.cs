// Stands in for Z.EntityFramework.Plus.QueryIncludeOptimizedManager (Z.EntityFramework.Plus.EF6).
namespace Z.EntityFramework.Plus
{
    /// <summary>
    /// Process-wide settings of IncludeOptimized.
    /// </summary>
    public static class QueryIncludeOptimizedManager
    {
        /// <summary>
        /// Whether the included collections may be read in one batched command. This stand-in reads
        /// every include through EF's own Include, which runs as one query either way.
        /// </summary>
        public static bool AllowQueryBatch { get; set; } = true;
    }
}
