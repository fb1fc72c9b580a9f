namespace PrineMex.Domain.SQL_Server
{
    /// <summary>
    /// Entity mapped by SqlServerServiceMap.
    /// </summary>
    public class SqlServerService
    {
        public int Id { get; set; }

        public long SqlServerId { get; set; }

        public int? State { get; set; }

        public int? StartupType { get; set; }

        public string Name { get; set; }

        public int? InstanceId { get; set; }

        public virtual SqlServer SqlServer { get; set; }
    }
}
