using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using EntityFramework.Toolkit;
using PrineMex.Domain.Echo;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.IDL.Echo;
using PrineMex.IDL.Toolkit;

namespace PrineMex.BL.Echo
{
    /// <summary>
    /// Builds the configuration an agent of one group receives: the relay's retry settings, the files,
    /// registry values and serials to read, the schedule and the servers to report to, as XML
    /// (&lt;LsAgentConfig&gt;&lt;Item Type="..."&gt;&lt;Setting Name="..." Value="..."/&gt;...).
    /// </summary>
    public class ClientConfigManager : IClientConfigManager
    {
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IEchoRelayConfigRepository _echoRelayConfigRepository;
        private readonly IEchoGroupRepository _echoGroupRepository;
        private readonly ISystemFileRepository _systemFileRepository;
        private readonly ISystemRegistryRepository _systemRegistryRepository;
        private readonly ISystemSerialRepository _systemSerialRepository;

        public ClientConfigManager(IDbContextFactory dbContextFactory, IEchoRelayConfigRepository echoRelayConfigRepository, IEchoGroupRepository echoGroupRepository,
            ISystemFileRepository systemFileRepository, ISystemRegistryRepository systemRegistryRepository, ISystemSerialRepository systemSerialRepository)
        {
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _echoRelayConfigRepository = echoRelayConfigRepository ?? throw new ArgumentNullException(nameof(echoRelayConfigRepository));
            _echoGroupRepository = echoGroupRepository ?? throw new ArgumentNullException(nameof(echoGroupRepository));
            _systemFileRepository = systemFileRepository ?? throw new ArgumentNullException(nameof(systemFileRepository));
            _systemRegistryRepository = systemRegistryRepository ?? throw new ArgumentNullException(nameof(systemRegistryRepository));
            _systemSerialRepository = systemSerialRepository ?? throw new ArgumentNullException(nameof(systemSerialRepository));
        }

        public byte[] CreateConfig(Guid? agentKey, Guid groupId, string lsAgentVersion)
        {
            using (var dbContext = _dbContextFactory.Create())
            {
                var config = new EchoConfig();
                FillGeneralConfig(config, dbContext);

                var group = _echoGroupRepository.GetGroupWithConfig(groupId, dbContext);
                if (group != null)
                {
                    config.EchoGroupUrls = group.EchoGroupUrls.Where(u => u.ScanServer != null).ToList();
                    if (group.LastChanged > config.LastChanged || config.LastChanged == null)
                        config.LastChanged = group.LastChanged;
                }

                return ToXml(new EchoConfigMapper().MapConfigItems(agentKey, config, lsAgentVersion));
            }
        }

        public void FillGeneralConfig(EchoConfig config, IDbContext dbContext)
        {
            var relayConfig = _echoRelayConfigRepository.GetEchoRelayConfig(dbContext);
            if (relayConfig != null)
            {
                config.RetrySendAttempts = relayConfig.RetrySendAttempts;
                config.RetrySendTime = relayConfig.RetrySendTime;
                config.LastChanged = relayConfig.LastChanged;
            }

            config.SystemFiles = _systemFileRepository.GetFilesToScan(dbContext).ToList();
            config.SystemRegistries = _systemRegistryRepository.GetRegistriesToScan(dbContext).ToList();
            config.SystemSerials = _systemSerialRepository.GetSerialsToScan(dbContext).ToList();
        }

        public byte[] ToXml(List<LsAgentConfigItem> configItems)
        {
            var document = new XDocument(new XElement("LsAgentConfig",
                configItems.Select(item => new XElement("Item",
                    new XAttribute("Type", item.Type.ToString()),
                    (item.Settings ?? new DataItemList()).Select(s => new XElement("Setting", new XAttribute("Name", s.Key), new XAttribute("Value", s.Value ?? string.Empty)))))));

            using (var stream = new MemoryStream())
            {
                using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true }))
                    document.Save(writer);
                return stream.ToArray();
            }
        }

        public List<LsAgentConfigItem> FromXml(string xml)
        {
            var configItems = new List<LsAgentConfigItem>();
            foreach (var element in XDocument.Parse(xml).Root?.Elements("Item") ?? Enumerable.Empty<XElement>())
            {
                var item = new LsAgentConfigItem((ConfigItemType)Enum.Parse(typeof(ConfigItemType), (string)element.Attribute("Type"), true))
                {
                    Settings = new DataItemList()
                };
                foreach (var setting in element.Elements("Setting"))
                    item.Settings[(string)setting.Attribute("Name")] = (string)setting.Attribute("Value");
                configItems.Add(item);
            }
            return configItems;
        }
    }
}
