/*
 * Manages custom asset records through an injected repository, passing the caller's database
 * context to every call that reads or writes. Besides the thin forwarding methods, it can build an
 * unsaved list holding one record for a manufacturer and model. The asset manager attaches that
 * list to a new Hyper-V guest asset, so the record goes into the store with it.
 */
using System;
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.Domain.Enums;
using EntityFramework.Toolkit;

namespace PrineMex.BL {
    
    /// <inheritdoc cref="IAssetCustomManager"/>
    public class AssetCustomManager : IAssetCustomManager {
        
        private readonly IAssetCustomRepository _assetCustomRepository;
        
        public AssetCustomManager(IAssetCustomRepository assetCustomRepository) {
            _assetCustomRepository = assetCustomRepository ?? throw new ArgumentNullException(nameof(assetCustomRepository));
        }
        
        public AssetCustom CreateAssetCustom(AssetCustom assetCustom, IDbContext context) {
            return _assetCustomRepository.AddAndSave(assetCustom, context);
        }

        public void SetAssetCustomState(int assetId, AssetCustomStateEnum assetCustomState, IDbContext context) {
            _assetCustomRepository.SetAssetCustomState(assetId, assetCustomState, context);
        }

        /// <summary>
        /// Bulk overload of the single-id version: the same state is applied to every id in the
        /// list.
        /// </summary>
        public void SetAssetCustomState(List<int> assetIds, AssetCustomStateEnum assetCustomState, IDbContext context) {
            _assetCustomRepository.SetAssetCustomState(assetIds, assetCustomState, context);
        }

        public AssetCustom GetAssetCustomByAssetId(int assetId, IDbContext context) {
            return _assetCustomRepository.GetByAssetId(assetId, context);
        }

        public void RemoveAndSave(AssetCustom assetCustom, IDbContext context) {
            _assetCustomRepository.RemoveAndSave(assetCustom, context);
        }

        /// <summary>
        /// Takes no context and writes nothing. The single record starts in the ChangeToWindows
        /// state, stored as its int value because State holds an int.
        /// </summary>
        public List<AssetCustom> CreateAssetCustomList(string manufacturer, string model) {
            var assetCustoms = new List<AssetCustom>();
            var assetCustom = new AssetCustom {
                Manufacturer = manufacturer,
                Model = model,
                State = (int)AssetCustomStateEnum.ChangeToWindows
            };
            assetCustoms.Add(assetCustom);
            return assetCustoms;
        }
    }
}
