using System.Collections.Generic;
using System.Linq;
using LS.DAL;
using LS.Models;

namespace LS.Controllers
{
    public class AssetGroupController
    {
        private readonly AssetGroupRepository _repository;

        public AssetGroupController(AssetGroupRepository repository)
        {
            _repository = repository;
        }

        public List<AssetGroup> GetAssetGroups()
        {
            return ModelLoader.Load<AssetGroup>(_repository.GetAssetGroups());
        }

        /// <summary>
        /// The asset group with this id, or null.
        /// </summary>
        public AssetGroup GetAssetGroup(int assetGroupId)
        {
            return ModelLoader.Load<AssetGroup>(_repository.GetAssetGroup(assetGroupId)).FirstOrDefault();
        }
    }
}
