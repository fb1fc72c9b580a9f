/*
 * Declares queries over Container records and the Instance and Asset data linked to them, selected
 * by region code, VPC id or asset id. Each method reads through the IDbContext the caller passes
 * in.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.AWS.EC2;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;

namespace PrineMex.IDL.AWS
{
    public interface IContainerRepository : IRepositoryBase<Container>, ILsGenericRepository<Container>, ILsRepository
    {
        List<Container> GetContainersByRegion([NotNull] string regionCode, IDbContext context);
        /// <summary>
        /// Takes a list of VPC ids, while GetInstancesByVpcId takes a single VPC id string.
        /// </summary>
        List<Container> GetContainersByVpcId(List<string> vpcIds, IDbContext context);
        List<Instance> GetInstancesByRegion([NotNull] string regionCode, IDbContext context);
        List<Instance> GetInstancesByVpcId([NotNull] string vpcId, IDbContext context);
        List<Instance> GetAllContainerInstances(IDbContext context);
        List<Asset> GetAllContainerAssets(IDbContext context);
        Container FindByAssetId(int assetId, IDbContext context);
        Instance GetInstanceByAssetId(int assetId, IDbContext context);
        Container GetContainerByContainerId(int containerId, IDbContext context);
    }
}
