namespace PrineMex.Domain.Citrix
{
    /// <summary>
    /// Entity mapped by CitrixPoolRestrictionMap.
    /// </summary>
    public class CitrixPoolRestriction
    {
        public int RestrictionId { get; set; }

        public int PoolId { get; set; }

        public string Key { get; set; }

        public string Value { get; set; }

        public virtual CitrixPool Pool { get; set; }
    }
}
