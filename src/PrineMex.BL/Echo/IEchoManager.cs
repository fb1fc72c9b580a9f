/*
 * Defines the agent scan workflow: serving installer and per-asset config bytes for an
 * OperatingSystemFamily, and reading multipart upload requests into variables. It also saves and
 * processes uploaded scan bytes for an asset Guid, and creates, links, reads and deletes agent
 * assets. Methods that touch stored assets take an IDbContext parameter, so they run within
 * whatever context the caller supplies.
 */
using System;
using System.IO;
using EntityFramework.Toolkit;
using log4net;
using PrineMex.BL.Echo.Enums;
using PrineMex.Domain.Echo;
using PrineMex.Domain.Enums;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpMultipartParser;

namespace PrineMex.BL.Echo
{
    public interface IEchoManager
    {
        byte[] GetInstallerFile(OperatingSystemFamily operatingSystem);

        LSScanInfo SaveEchoFile(byte[] scanFile, Guid assetId);

        bool IsJson(string input);

        RequestVariable FillVariables(Stream inputStream, string userHostAddress);

        /// <summary>
        /// Reads the form value named by parameter from an already parsed multipart body and
        /// returns it as T.
        /// </summary>
        T GetStringFromRequest<T>(MultipartFormDataParser parser, RequestParam parameter);

        byte[] GetEchoConfig(Guid assetKey, OperatingSystemFamily operatingSystem);

        bool ProcessEchoScan(byte[] scanFile, Guid assetID, DateTime scanDate);

        void LinkLsAgentAsset(LSScanInfo echoAssetInfo, int assetId, IDbContext dbContext);

        EchoAsset CreateLsAgentAsset(EchoAsset lsAgentAsset, IDbContext dbContext);

        EchoAsset GetLsAgentAsset(Guid echoAssetId, IDbContext dbContext);

        EchoAssetStatus GetEchoAssetStatus(Guid echoAssetId, IDbContext dbContext);

        void DeleteEchoAsset(Guid echoassetId, IDbContext dbContext);

        string GenerateAssetUniqueForAsset(Ralvorix.Scanning.IAsset asset);

        string WriteLsAgentScanToFile(string path, byte[] data, Guid assetId);
    }
}
