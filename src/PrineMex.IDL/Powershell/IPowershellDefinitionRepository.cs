/*
 * Declares a lookup of PowershellDefinition records by asset type id through the caller's context.
 */
using System.Collections.Generic;
using PrineMex.Domain.Powershell;

namespace PrineMex.IDL.Powershell
{
    public interface IPowershellDefinitionRepository
    {
        List<PowershellDefinition> GetPowershellDefinitions(int assetTypeId, EntityFramework.Toolkit.IDbContext context);
    }
}
