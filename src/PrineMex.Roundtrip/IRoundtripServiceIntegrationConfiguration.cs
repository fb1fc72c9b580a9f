/*
 * Settings the roundtrip sender reads: the gRPC target and the authorization token.
 */
namespace PrineMex.Roundtrip
{
    public interface IRoundtripServiceIntegrationConfiguration
    {
        string GrpcConnectionString { get; }
        string GrpcAuthenticationToken { get; }
    }
}
