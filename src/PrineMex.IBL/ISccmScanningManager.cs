/*
 * Scans an SCCM target with a list of credentials, saves the result, rescans one asset, and checks
 * one credential against a target name.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Sccm;
using PrineMex.Utilities.HttpClient;
using System.Collections.Generic;

namespace PrineMex.IBL {
    public interface ISccmScanningManager {
        SccmScanResult Scan(string target, List<SystemCredential> credentials);
        bool RescanAsset(int assetId);
        bool SaveScanResult(SccmScanResult scan);
        CredentialCheckResult IsValidCredential(string targetName, SystemCredential credential);
    }
}
