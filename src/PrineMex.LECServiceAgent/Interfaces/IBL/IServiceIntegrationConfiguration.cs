namespace PrineMex.LECServiceAgent.Interfaces.IBL
{
    /// <summary>
    /// The connection values the gRPC status and roundtrip clients are built from.
    /// </summary>
    public interface IServiceIntegrationConfiguration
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
