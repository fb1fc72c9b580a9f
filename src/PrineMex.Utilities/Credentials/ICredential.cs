namespace PrineMex.Utilities.Credentials
{
    /// <summary>
    /// One stored credential as the credential manager hands it out.
    /// </summary>
    public interface ICredential : PrineMex.Utilities.Caching.ICachedData<int>
    {
    }
}
