/*
 * Creates echo groups through the injected repository, which adds and saves each group on the
 * database context passed in. The manager can also reset the last-changed marker of every group.
 * It keeps no state besides the repository.
 */
using System;
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.Domain.Echo;
using PrineMex.Domain.Enums;
using PrineMex.IBL.Echo;
using PrineMex.IDL;
using PrineMex.IDL.Echo;

namespace PrineMex.BL.Echo
{
    public class EchoGroupManager : IEchoGroupManager
    {
        private readonly IEchoGroupRepository _echoGroupRepository;

        /// <summary>
        /// A null repository fails at construction instead of on first use.
        /// </summary>
        public EchoGroupManager(IEchoGroupRepository echoGroupRepository)
        {
            if (echoGroupRepository == null)
            {
                throw new ArgumentNullException("echoGroupRepository");
            }

            _echoGroupRepository = echoGroupRepository;
        }

        public EchoGroup CreateEchoGroup(EchoGroup group, EntityFramework.Toolkit.IDbContext dbContext)
        {
            return _echoGroupRepository.AddAndSave(group, dbContext);
        }

        /// <summary>
        /// Builds an enabled group named Default and marked as default, holding one URL for the
        /// given server with SortOrder 1. The group Id is generated first so the URL's EchoGroupId
        /// points at it before both are saved together.
        /// </summary>
        public EchoGroup CreateDefaultEchoGroup(AsServer asServer, EntityFramework.Toolkit.IDbContext dbContext)
        {
            var groupId = Guid.NewGuid();

            var echoGroupUrl = new EchoGroupUrl
            {
                Id = Guid.NewGuid(),
                ScanServer = asServer,
                SortOrder = 1,
                EchoGroupId = groupId
            };

            var group = new EchoGroup
            {
                Id = groupId,
                Name = "Default",
                Default = true,
                EchoGroupUrls = new List<EchoGroupUrl> {echoGroupUrl},
                Status = EchoAssetGroupStatus.Enabled
            };

            return CreateEchoGroup(group, dbContext);
        }

        public void ResetLastChangedForAllGroups(EntityFramework.Toolkit.IDbContext dbContext)
        {
            _echoGroupRepository.ResetLastChangedForAllGroups(dbContext);
        }
    }
}
