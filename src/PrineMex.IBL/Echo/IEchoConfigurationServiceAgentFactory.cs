/*
 * Factory contract that builds an IEchoConfigurationServiceAgent from a cached server row and a
 * password encoder.
 */
using PrineMex.IBL.DatabaseCache;
using PrineMex.ISA;
using PrineMex.Utilities.Encryption;

namespace PrineMex.IBL.Echo
{
    public interface IEchoConfigurationServiceAgentFactory
    {
        IEchoConfigurationServiceAgent Create(ITsysASServersCachedRow server, IPasswordEncoder credentialEncryption);
    }
}
