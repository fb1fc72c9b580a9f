using PrineMex.LECServiceAgent.Interfaces.ISA;

namespace PrineMex.LECServiceAgent.SA
{
    /// <summary>
    /// Gives a new, not yet connected Kinesis service agent for each use.
    /// </summary>
    public class KinesisServiceAgentFactory : IKinesisServiceAgentFactory
    {
        public IKinesisServiceAgent Create()
        {
            return new KinesisServiceAgent();
        }
    }
}
