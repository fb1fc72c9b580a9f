using PrineMex.LECServiceAgent.Interfaces.ISA;

namespace PrineMex.LECServiceAgent.SA
{
    /// <summary>
    /// Gives a new, not yet connected S3 service agent for each use.
    /// </summary>
    public class S3ServiceAgentFactory : IS3ServiceAgentFactory
    {
        public IS3ServiceAgent Create()
        {
            return new S3ServiceAgent();
        }
    }
}
