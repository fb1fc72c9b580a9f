namespace PrineMex.IDL.Toolkit
{
    /// <summary>
    /// Marks a repository of the data layer.
    /// </summary>
    public interface ILsRepository
    {
    }
}
