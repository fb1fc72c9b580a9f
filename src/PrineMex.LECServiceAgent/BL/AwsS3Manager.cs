using System;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.ISA;

namespace PrineMex.LECServiceAgent.BL
{
    /// <summary>
    /// The S3 backup upload as the container registers it, over the S3 service agents; no component calls it yet.
    /// </summary>
    public class AwsS3Manager : IAwsS3Manager
    {
        private readonly IS3ServiceAgentFactory _s3ServiceAgentFactory;

        public AwsS3Manager(IS3ServiceAgentFactory s3ServiceAgentFactory)
        {
            _s3ServiceAgentFactory = s3ServiceAgentFactory ?? throw new ArgumentNullException(nameof(s3ServiceAgentFactory));
        }
    }
}
