/*
 * One method taking an exception, asset, section name and connection after a connection failure.
 */
using System;
using System.Data;
using PrineMex.BaseClasses;

namespace PrineMex.Interfaces
{

    public interface IScanningBase
    {
        void HandleConnectionError(Exception ex, Asset myAsset, string section, IDbConnection sqlConnection);

    }
}
