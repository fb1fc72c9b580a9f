/*
 * Contracts for a disposable S3 agent and its factory. The agent connects to a bucket using a key
 * and secret held as SecureString, then uploads a backup file with the given client and install
 * keys.
 */
using System;
using System.Security;
using System.Threading.Tasks;
using Amazon.S3;

namespace PrineMex.LECServiceAgent.Interfaces.ISA
{
	public interface IS3ServiceAgent:IDisposable
	{
		void Connect(SecureString stsKey, SecureString stsSecret, string testRoleArn, string roleSessionName,
								AmazonS3Config s3Config, string bucketName);

		Task<bool> UploadBackupFileToS3(string backupFilePath, string clientKey, string installKey);
	}

	public interface IS3ServiceAgentFactory
	{
		IS3ServiceAgent Create();
	}
}
