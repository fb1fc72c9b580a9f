namespace PrineMex.Domain.Powershell
{
    /// <summary>
    /// Entity mapped by PowershellCategoryMap.
    /// </summary>
    public class PowershellCategory
    {
        public int CategoryId { get; set; }

        public string Name { get; set; }

        public string Icon { get; set; }
    }
}
