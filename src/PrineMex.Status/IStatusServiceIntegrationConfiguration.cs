/*
 * Supplies the integration's settings: the database and gRPC connection strings, the gRPC token,
 * the SQL Server edition details, the install and client keys, and a version string.
 */
namespace PrineMex.Status
{
    public interface IStatusServiceIntegrationConfiguration
    {
        string DatabaseConnectionString { get; }
        string GrpcConnectionString { get; }
        bool IsSqlExpress { get; }
        string SqlServerVersionFull { get; }
        string SqlServerFriendlyName { get; }
        string GrpcAuthenticationToken { get; }
        string InstallKey { get; }
        string ClientKey { get; }
        string LSVersion { get; }
    }
}
