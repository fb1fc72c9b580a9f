namespace PrineMex.Domain.Powershell
{
    /// <summary>
    /// Entity mapped by PowershellCategoryMap.
    /// </summary>
    public class PowershellCategory
    {
    }
}
