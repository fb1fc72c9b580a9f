/*
 * Scans a ChromeOS target with a user and service-account JSON, then saves the returned devices
 * through a context and returns a list. It checks one credential and rescans one asset. Interrupt
 * stops scanning for a scan server through a target repository and a context factory.
 */
using PrineMex.Domain;
using PrineMex.Domain.ChromeOs;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities.HttpClient;
using System.Collections.Generic;
using EntityFramework.Toolkit;

namespace PrineMex.IBL {
    public interface IChromeOsManager {
        List<ChromeOs> ScanTarget(string user, string jsonServiceAccount);
        void Interrupt(string scanServer, IChromeOsScanningTargetRepository chromeOsScanningTargetRepository, IDbContextFactory dbContextFactory);
        CredentialCheckResult IsValidCredential(SystemCredential credential);

        List<ChromeOs> SaveChromeOsDevices(List<ChromeOs> chromeOsDevices, IDbContext dbContext);

        bool RescanAsset(int assetId);
    }
}
