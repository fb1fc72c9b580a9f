/*
 * Same HandleConnectionError signature as IScanningBase, so one class can satisfy both with a
 * single method.
 */
using System;
using System.Data;
using PrineMex.Utilities;
using PrineMex.BaseClasses;
using PrineMex.Helper;
using PrineMex.VproAmt;
using Ralvorix.Scanning;

namespace PrineMex.Interfaces
{
    public interface IScanningCore
    {
        void HandleConnectionError(Exception ex, Asset myAsset, string section, IDbConnection sqlConnection);

    }
}
