/*
 * Defines AirWatch scanning. ScanTarget reads organization groups from a server using a base64 key
 * and an API key, and SaveAirWatchOrganizationGroups persists that list through a caller's context
 * and returns a list. IsValidCredential checks one stored credential. Interrupt takes the server's
 * own name, a scanning target repository and a context factory instead of a single context.
 * RescanAsset takes a numeric asset id and returns a bool.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.AirWatch;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities.HttpClient;
using System.Collections.Generic;

namespace PrineMex.IBL.AirWatch {
    public interface IAirWatchManager {
        List<AirWatchOrganizationGroup> ScanTarget(string base64Key, string serverUrl, string apiKey);
        void Interrupt(string thisServer, IAirWatchScanningTargetRepository airWatchScanningTargetRepository, IDbContextFactory dbContextFactory);
        CredentialCheckResult IsValidCredential(SystemCredential credential);
        List<AirWatchOrganizationGroup> SaveAirWatchOrganizationGroups(List<AirWatchOrganizationGroup> organizationGroups, IDbContext context);
        bool RescanAsset(int myAssetAssetIdNumeric);
    }
}
