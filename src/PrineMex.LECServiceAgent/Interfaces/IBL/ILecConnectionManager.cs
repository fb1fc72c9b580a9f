using System.Data;

namespace PrineMex.LECServiceAgent.Interfaces.IBL
{
    /// <summary>
    /// Imports the one-time cloud connection file.
    /// </summary>
    public interface ILecConnectionManager
    {
        void ImportLecConnectionDetails(IDbConnection starterSqlCon, string alternatePath = null);
    }
}
