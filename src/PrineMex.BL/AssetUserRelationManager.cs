using System;
using EntityFramework.Toolkit;
using PrineMex.IBL;
using PrineMex.IDL;

namespace PrineMex.BL
{
    public class AssetUserRelationManager : IAssetUserRelationManager
    {
        private readonly IAssetUserRelationRepository _assetUserRelationRepository;

        public AssetUserRelationManager(IAssetUserRelationRepository assetUserRelationRepository)
        {
            _assetUserRelationRepository = assetUserRelationRepository ?? throw new ArgumentNullException(nameof(assetUserRelationRepository));
        }

        public void RemoveBy(string username, string domain, IDbContext context)
        {
            _assetUserRelationRepository.RemoveBy(username, domain, context);
        }
    }
}
