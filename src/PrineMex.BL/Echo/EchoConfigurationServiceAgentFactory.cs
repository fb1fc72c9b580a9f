/*
 * Builds a configuration service agent from one server's proxy settings. The stored proxy password
 * is decoded only when proxy authentication is enabled, and an empty password is passed otherwise.
 */
using PrineMex.IBL.DatabaseCache;
using PrineMex.IBL.Echo;
using PrineMex.ISA;
using PrineMex.SA;
using PrineMex.Utilities.Encryption;

namespace PrineMex.BL.Echo
{
    public class EchoConfigurationServiceAgentFactory : IEchoConfigurationServiceAgentFactory
    {
        public IEchoConfigurationServiceAgent Create(ITsysASServersCachedRow server, IPasswordEncoder credentialEncryption)
        {
            // A decoding failure here is not caught and propagates to the caller.
            var proxyPass = server.EnableProxyAuth ? credentialEncryption.DecodePassword(server.ProxyPassword, server.ProxyPasswordEncryptionKeyHash) : string.Empty;

            return new EchoConfigurationServiceAgent(
                server.EnableProxy,
                server.ProxyName,
                server.ProxyPort,
                server.EnableProxyAuth,
                server.ProxyLogin,
                proxyPass,
                server.ProxyDomain);
        }
    }
}
