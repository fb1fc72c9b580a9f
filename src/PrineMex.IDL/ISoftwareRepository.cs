using System;
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;

namespace PrineMex.IDL
{
  public interface ISoftwareRepository : IRepositoryBase<Software>, ILsGenericRepository<Software>, ILsRepository
  {
    /// <summary>
    /// Lists the software recorded for the asset.
    /// </summary>
    IList<Software> GetByAssetId(int assetId, [NotNull] IDbContext context);
    Software GetBySoftwareId(int softwareId, [NotNull] IDbContext context);
    /// <summary>
    /// Filters the asset's software down to one software name.
    /// </summary>
    IList<Software> GetByAssetIdAndSoftwareName(int assetId, string softwareName, [NotNull] IDbContext context);

    /// <summary>
    /// Gets the last scanned by asset id.
    /// </summary>
    /// <param name="assetId">The asset id.</param>
    /// <param name="context">The DB context.</param>
    /// <returns> The oldest last scanned date of the software associated with the asset, or DateTime.MinValue if no software is associated with the asset</returns>
    DateTime GetLastScannedByAssetId(int assetId, [NotNull] IDbContext context);

  }
}
