namespace PrineMex.Domain.Lec
{
    /// <summary>
    /// The size of a database, as text in KB, and the server:database it was read from.
    /// </summary>
    public class DatabaseInfo
    {
        public string Connection { get; set; }

        public string Size { get; set; }

        public string AvailableSize { get; set; }

        public string UsedSize { get; set; }

        public string InstanceName { get; set; }

        /// <summary>
        /// Product version and edition, as text.
        /// </summary>
        public string Details { get; set; }
    }
}
