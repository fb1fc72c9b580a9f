namespace PrineMex.Domain.Citrix
{
    /// <summary>
    /// Entity mapped by CitrixTemplateMap.
    /// </summary>
    public class CitrixTemplate
    {
        public int TemplateId { get; set; }

        public int? PoolId { get; set; }

        public string Name { get; set; }

        public virtual CitrixPool Pool { get; set; }
    }
}
