namespace PrineMex.Domain.Citrix
{
    /// <summary>
    /// Entity mapped by CitrixUserMap.
    /// </summary>
    public class CitrixUser
    {
        public int UserId { get; set; }

        public int PoolId { get; set; }

        public string Name { get; set; }

        public string ShortName { get; set; }

        public virtual CitrixPool Pool { get; set; }
    }
}
