using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Amazon.Kinesis.Model;
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.Interfaces.ISA;

namespace PrineMex.LECServiceAgent.Interfaces.IBL
{
    /// <summary>
    /// Builds connected Kinesis service agents for the installation and sends records with them.
    /// </summary>
    public interface IAwsKinesisManager
    {
        IKinesisServiceAgent GetKinesisServiceAgent();

        IKinesisServiceAgent CreateKinesisServiceAgent(CloudConfiguration cloudConfiguration);

        Task<List<PutRecordsResponse>> PrepareAwsRequestsAsync(IKinesisServiceAgent kinesisServiceAgent, Guid installKey, Guid clientKey,
            IList<LecObject> records, string lsServiceVersion, string lsSchemaVersion, string logPath);

        void SendDataToLec(IList<LecObject> records, CloudConfiguration cloudConfiguration, string lsServiceVersion, string lsSchemaVersion);
    }
}
