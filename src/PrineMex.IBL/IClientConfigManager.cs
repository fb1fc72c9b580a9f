/*
 * Builds agent configuration bytes for an optional agent key, a group and an agent version, fills
 * a general config from the database, and converts config items to and from XML.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.Echo;
using System;
using System.Collections.Generic;

namespace PrineMex.IBL {
    public interface IClientConfigManager {
        byte[] CreateConfig(Guid? agentKey, Guid groupId, string lsAgentVersion);
        void FillGeneralConfig(EchoConfig config, IDbContext dbContext);
        byte[] ToXml(List<LsAgentConfigItem> configItems);
        /// <summary>
        /// FromXml takes a string while ToXml returns bytes, so a round trip needs the bytes turned
        /// back into text first.
        /// </summary>
        List<LsAgentConfigItem> FromXml(string xml);
    }
}
