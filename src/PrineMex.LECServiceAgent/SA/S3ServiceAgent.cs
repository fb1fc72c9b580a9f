using System;
using System.IO;
using System.Net;
using System.Security;
using System.Threading.Tasks;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using PrineMex.Utilities.Strings;

namespace PrineMex.LECServiceAgent.SA
{
    /// <summary>
    /// Uploads backup files to one S3 bucket under "&lt;client key&gt;/&lt;install key&gt;/&lt;file name&gt;".
    /// </summary>
    public class S3ServiceAgent : Interfaces.ISA.IS3ServiceAgent
    {
        private AmazonS3Client _client;
        private string _bucketName;

        /// <summary>
        /// Builds the S3 client from the (temporary) keys; with a role ARN the keys are used to assume that role.
        /// </summary>
        public void Connect(SecureString stsKey, SecureString stsSecret, string testRoleArn, string roleSessionName, AmazonS3Config s3Config, string bucketName)
        {
            AWSCredentials credentials = new BasicAWSCredentials(stsKey.SecureStringToString(), stsSecret.SecureStringToString());
            if (!string.IsNullOrWhiteSpace(testRoleArn))
                credentials = new AssumeRoleAWSCredentials(credentials, testRoleArn, roleSessionName);

            _client?.Dispose();
            _client = new AmazonS3Client(credentials, s3Config ?? new AmazonS3Config());
            _bucketName = bucketName;
        }

        public async Task<bool> UploadBackupFileToS3(string backupFilePath, string clientKey, string installKey)
        {
            if (_client == null)
                throw new InvalidOperationException("The S3 service agent is not connected.");

            var response = await _client.PutObjectAsync(new PutObjectRequest
            {
                BucketName = _bucketName,
                Key = clientKey + "/" + installKey + "/" + Path.GetFileName(backupFilePath),
                FilePath = backupFilePath
            }).ConfigureAwait(false);
            return response.HttpStatusCode == HttpStatusCode.OK;
        }

        public void Dispose()
        {
            _client?.Dispose();
            _client = null;
        }
    }
}
