/*
 * Captures, once at construction, the connection and identity values used by the status and
 * roundtrip integrations, and exposes them through one set of read-only properties that serves
 * three configuration interfaces. Values come from the given connection string, the scan
 * configuration, the cloud configuration and the static LEC settings, so later changes to those
 * sources are not reflected here.
 */
using System;
using PrineMex.BL;
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Status;
using PrineMex.Roundtrip;
using PrineMex.Utilities.Sql;

namespace PrineMex.LECServiceAgent.BL;

public class ServiceIntegrationConfiguration : IServiceIntegrationConfiguration, IStatusServiceIntegrationConfiguration, IRoundtripServiceIntegrationConfiguration
{
    private readonly string _databaseConnectionString;
    private readonly string _grpcConnectionString;
    private readonly bool _isSqlExpress;
    private readonly string _sqlServerVersionFull;
    private readonly string _sqlServerFriendlyName;
    private readonly string _grpcAuthenticationToken;
    private readonly string _installKey;
    private readonly string _clientKey;
    private readonly string _lsVersion;
    
    public ServiceIntegrationConfiguration(string connectionString, IScanConfig scanConfig, CloudConfiguration cloudConfig) 
    {
        // Both configuration objects are checked before any field is assigned, so a null one
        // throws before the connection string is looked at.
        if (scanConfig == null)
        {
            throw new ArgumentNullException(nameof (scanConfig));
        }
        if (cloudConfig == null)
        {
            throw new ArgumentNullException(nameof (cloudConfig));
        }

        _databaseConnectionString = connectionString ?? throw new ArgumentNullException(nameof (connectionString));
        // Read from static settings at construction rather than passed in, so every instance takes
        // whatever value is set at that moment.
        _grpcConnectionString = LecSettings.LecGrpcConnectionString;
        // IsSqlExpress is true only for the Express engine edition.
        _isSqlExpress = scanConfig.SqlServerEngine == SqlServerEngines.SqlExpress;
        _sqlServerVersionFull = scanConfig.SqlServerVersionFull;
        _sqlServerFriendlyName = scanConfig.ThisServer;
        // The Bearer scheme prefix is added here, so callers receive the complete authorization
        // value and must not add it again.
        _grpcAuthenticationToken = "Bearer " + cloudConfig.AccessToken;
        // Both keys are stored in their ToString text form rather than as the original values.
        _installKey = cloudConfig.InstallKey.ToString();
        _clientKey = cloudConfig.ClientKey.ToString();
        _lsVersion = scanConfig.ServiceVersion;
    }
    
    public string DatabaseConnectionString => _databaseConnectionString;
    public string GrpcConnectionString => _grpcConnectionString;
    public bool IsSqlExpress => _isSqlExpress;
    public string SqlServerVersionFull => _sqlServerVersionFull;
    public string SqlServerFriendlyName => _sqlServerFriendlyName;
    public string GrpcAuthenticationToken => _grpcAuthenticationToken;
    public string InstallKey => _installKey;
    public string ClientKey => _clientKey;
    public string LSVersion => _lsVersion;
}
