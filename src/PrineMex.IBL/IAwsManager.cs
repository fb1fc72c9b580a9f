/*
 * Scans AWS EC2 in one region with an access key and a secret key, optionally limited to VPC ids.
 * It also checks credentials against a region, rescans one asset, and interrupts scanning through
 * a context factory. CreateAllAwsScanningRegions expands an all-regions entry into a list of
 * regions, and SaveAwsContainers persists containers.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.AWS.EC2;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities.HttpClient;
using System.Collections.Generic;

namespace PrineMex.IBL {
    public interface IAwsManager {
        /// <summary>
        /// vpcIds defaults to null, so callers may omit the VPC list.
        /// </summary>
        Ec2ScannedData ScanAwsEc2(string accessKey, string secretKey, string regionCode, IDbContext context, List<string> vpcIds = null);
        CredentialCheckResult IsValidCredentialsAndRegion(string accessKey, string secretKey, AwsScanningRegion scanningRegion);
        void Rescan(int assetId);
        void Interrupt(string scanServer, IDbContextFactory dbContextFactory);
        List<AwsScanningRegion> CreateAllAwsScanningRegions(AwsScanningRegion allRegions, IDbContext context);
        void SaveAwsContainers(List<Container> containers, IDbContext dbContext);
    }
}
