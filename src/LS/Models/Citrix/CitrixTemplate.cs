namespace LS.Models.Citrix
{
    /// <summary>
    /// A virtual machine template of a XenServer pool.
    /// </summary>
    public class CitrixTemplate
    {
        public int TemplateId { get; set; }
        public string Name { get; set; }
    }
}
