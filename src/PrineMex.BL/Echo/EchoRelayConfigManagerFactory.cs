/*
 * Builds EchoRelayConfigManager instances that share the repositories, client config manager and
 * clock held here. Each instance gets its own service agent, made for the given server and
 * password encoder. The constructor rejects null dependencies, and Create hands the new agent to
 * the manager, which disposes it, so callers should dispose the returned manager when they no
 * longer need it.
 */
using PrineMex.IBL;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IBL.Echo;
using PrineMex.IDL.Echo;
using PrineMex.IDL;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities;
using System;

namespace PrineMex.BL.Echo
{
    public class EchoRelayConfigManagerFactory : IEchoRelayConfigManagerFactory
    {
        private readonly IEchoRelayConfigRepository _echoRelayConfigRepository;
        private readonly IEchoGroupRepository _echoGroupRepository;
        private readonly IEchoAssetRepository _echoAssetRepository;
        private readonly IClientConfigManager _clientConfigManager;
        private readonly ISystemConfigRepository _systemConfigRepository;
        private readonly IEchoConfigurationServiceAgentFactory _serviceAgentFactory;
        private readonly IDateTimeService _dateTimeService;

        public EchoRelayConfigManagerFactory(IClientConfigManager clientConfigManager, IEchoRelayConfigRepository echoRelayConfigRepository, IEchoGroupRepository echoGroupRepository,
            IEchoAssetRepository echoAssetRepository, ISystemConfigRepository systemConfigRepository, IEchoConfigurationServiceAgentFactory echoConfigurationServiceAgentFactory,
            IDateTimeService dateTimeService)
        {
            _echoRelayConfigRepository = echoRelayConfigRepository ?? throw new ArgumentNullException("echoRelayConfigRepository");
            _echoGroupRepository = echoGroupRepository ?? throw new ArgumentNullException("echoGroupRepository");
            _echoAssetRepository = echoAssetRepository ?? throw new ArgumentNullException("echoAssetRepository");
            _systemConfigRepository = systemConfigRepository ?? throw new ArgumentNullException("systemConfigRepository");
            _serviceAgentFactory = echoConfigurationServiceAgentFactory ?? throw new ArgumentNullException("echoConfigurationServiceAgentFactory");
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");
            _clientConfigManager = clientConfigManager ?? throw new ArgumentNullException("clientConfigManager");
            _systemConfigRepository = systemConfigRepository;
        }

        /// <summary>
        /// A new service agent is created on every call. It is never shared between managers.
        /// </summary>
        public IEchoRelayConfigManager Create(ITsysASServersCachedRow server, IPasswordEncoder credentialEncryption)
        {
            return new EchoRelayConfigManager(_serviceAgentFactory.Create(server, credentialEncryption), _clientConfigManager, _echoRelayConfigRepository, _echoGroupRepository, _echoAssetRepository, _systemConfigRepository, _dateTimeService);
        }
    }
}
