/*
 * Names the parameters a request can carry, numbered from zero in the order they are declared.
 */
using System;

namespace PrineMex.BL.Echo.Enums
{
    public enum RequestParam
    {
        Action,
        AgentKey,
        AssetId,
        Version,
        Status,
        IsSummary,
        ClientVersion,
        OperatingSystem,
        CompanyKey,
        AssetKey,
        ASSET_STATUS
    }
}
