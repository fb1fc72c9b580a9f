namespace PrineMex.Domain.Citrix
{
    /// <summary>
    /// Entity mapped by CitrixPoolOtherConfigurationMap.
    /// </summary>
    public class CitrixPoolOtherConfiguration
    {
        public int ConfigId { get; set; }

        public int PoolId { get; set; }

        public string Key { get; set; }

        public string Value { get; set; }

        public bool IsCustomField { get; set; }

        public virtual CitrixPool Pool { get; set; }
    }
}
