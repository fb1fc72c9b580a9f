/*
 * Contract for a handler that runs one command against a database connection and can write an
 * acknowledgement record to a local JSON file.
 */
using System;
using System.Data;
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.Domain.LecListener;

namespace PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling
{
	public interface IMessageHandler
	{
		void HandleMessage(LecCommand command, IDbConnection dbConnection);

		void LogAcknowledgementAsJsonFileLocally(string logPath, string folderName, AssetJournalRecord assetJournalRecord,
																					Guid? messageId = null);
	}
}
