/*
 * Sends batches of queued recognition items to a recognition API, but only once a configuration
 * for the configured environment has been loaded. Both public entry points load that
 * configuration, take a batch from the queue manager and pass it through one shared send path.
 * That path records the online or offline state using a fresh database context for each step. Peek
 * mode deletes the batch only after a send completes without throwing, while dequeue mode passes
 * no follow-up action. An unauthorized response removes the stored configuration.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using EntityFramework.Toolkit;
using PrineMex.DL;
using PrineMex.Domain;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.IBL.Configuration;
using PrineMex.IBL.Recognition;
using PrineMex.SA.Recognition;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.Recognition
{
	public class RecognitionDataDispatcher : IRecognitionDataDispatcher
	{
		private readonly ConfigurationEnvironment configurationEnvironment;
		private readonly IRecognitionManager recognitionManager;
		private readonly IRecognitionConfigurationManager recognitionConfigurationManager;
		private readonly IRecognitionQueueManager recognitionQueueManager;

		public RecognitionDataDispatcher(
			IRecognitionManager recognitionManager,
			IRecognitionQueueManager recognitionQueueManager,
			IRecognitionConfigurationManager recognitionConfigurationManager)
		{
			// The setting holds the enum's integer value, so "2" becomes
			// (ConfigurationEnvironment)2. A missing setting falls back to Development, and a
			// non-numeric one makes int.Parse throw from this constructor.
			var configuredEnvironment = ConfigurationManager.AppSettings["Recognition:ConfigurationEnvironment"];
			configurationEnvironment = configuredEnvironment != null
				? (ConfigurationEnvironment)int.Parse(configuredEnvironment)
				: ConfigurationEnvironment.Development;

			this.recognitionManager = recognitionManager ?? throw new ArgumentNullException(nameof(recognitionManager));
			this.recognitionQueueManager = recognitionQueueManager ?? throw new ArgumentNullException(nameof(recognitionQueueManager));
			this.recognitionConfigurationManager = recognitionConfigurationManager ?? throw new ArgumentNullException(nameof(recognitionConfigurationManager));
		}

		/// <summary>
		/// The queue is touched only when a configuration was loaded, and peeked items are deleted
		/// only through the callback below.
		/// </summary>
		public async Task DispatchUsingPeek()
		{
			var recognitionConfiguration = await LoadRecognitionConfiguration();
			if (recognitionConfiguration != null)
			{
				var recognitionQueue = recognitionQueueManager.Peek();

				await DispatchToRecognition(recognitionConfiguration, recognitionQueue, () => 
				{
					DeleteRecognitionQueue(recognitionQueue);
				});
			}
		}

		/// <summary>
		/// Passes no follow-up action, so this class does nothing further with the dequeued items
		/// whether or not the send succeeds.
		/// </summary>
		public async Task DispatchUsingDequeue()
		{
			var recognitionConfiguration = await LoadRecognitionConfiguration();
			if (recognitionConfiguration != null)
			{
				var recognitionQueue = recognitionQueueManager.Dequeue();

				await DispatchToRecognition(recognitionConfiguration, recognitionQueue, null);
			}
		}

		/// <summary>
		/// For a null list, recognitionQueue?.Count yields null, and null &gt; 0 is false, so null
		/// and empty batches skip sending, state saving and deletion alike.
		/// </summary>
		private async Task DispatchToRecognition(RecognitionConfiguration recognitionConfiguration, IList<SystemRecognitionQueue> recognitionQueue, Action afterDispatch)
		{
			if (recognitionQueue?.Count > 0)
			{
				await DispatchToRecognition(recognitionQueue, recognitionConfiguration, afterDispatch);
			}
		}

		private async Task DispatchToRecognition(IList<SystemRecognitionQueue> systemRecognitionQueue, RecognitionConfiguration recognitionConfiguration, Action afterDispatch)
		{
			var queueProcessedCount = $"({systemRecognitionQueue.Count})";
			var sent = false;
			try
			{
				Logging.LogSection(LogSection.Recognition, LogLevel.Trace, $"Attempting to send recognition data to server {queueProcessedCount}");

				// sent becomes true only after this await returns. If SaveOnlineState then throws,
				// the general handler below catches it, sent stays true and the peeked batch is
				// still deleted.
				await recognitionManager.SendToApiForRecognition(systemRecognitionQueue, recognitionConfiguration);
				sent = true;
				SaveOnlineState(recognitionConfiguration);
			}
			catch (NotReachableException e)
			{
				// Records missing internet access against this specific configuration.
				HandleNotReachableException(e, recognitionConfiguration);
			}
			catch (UnauthorizedException)
			{
				// Drops the configuration without logging, and the batch is not deleted.
				recognitionConfigurationManager.RemoveRecognitionConfiguration(recognitionConfiguration);
			}
			catch (Exception e)
			{
				var message = $"Failed to dispatch recognition data queue {queueProcessedCount}";
				// Every failure is swallowed here, so callers never see send errors. Timeouts are
				// logged without a stack trace and all other errors with one.
				if (e is TimeOutException)
				{
					Logging.LogSectionWithoutAnyStackTrace(LogSection.Recognition, LogLevel.Warning, e, message);
				}
				else
				{
					Logging.LogSection(LogSection.Recognition, LogLevel.Warning, e, message);
				}
			}
			finally
			{
				// Runs only after a send that threw nothing, so in peek mode a failed or refused
				// send leaves the peeked items queued for a later attempt.
				if (sent)
				{
					afterDispatch?.Invoke();
				}
			}
		}

		/// <summary>
		/// Collects the Ids of exactly the items that were peeked and deletes them in a single
		/// batch call.
		/// </summary>
		private void DeleteRecognitionQueue(IEnumerable<SystemRecognitionQueue> systemRecognitionQueue) => recognitionQueueManager.DeleteBatchFromQueue(systemRecognitionQueue.Select(e => e.Id).ToList());

		private async Task<RecognitionConfiguration> LoadRecognitionConfiguration()
		{
			RecognitionConfiguration recognitionConfiguration = null;
			// The context is disposed before returning. Only NotReachableException is handled, so
			// any other exception propagates to the public caller.
			using (var databaseContext = new DatabaseContext())
			{
				try
				{
					recognitionConfiguration = await recognitionConfigurationManager.GetRecognitionConfiguration(configurationEnvironment, databaseContext);
				}
				catch (NotReachableException e)
				{
					// With no configuration available, offline state is recorded against the
					// environment instead.
					HandleNotReachableException(e);
				}
			}

			if (recognitionConfiguration == null)
			{
				Logging.LogSection(LogSection.Recognition, LogLevel.Debug, $"No recognition configuration found for environment {configurationEnvironment}");
			}
			return recognitionConfiguration;
		}

		private void SaveOnlineState(RecognitionConfiguration recognitionConfiguration)
		{
			using (var databaseContext = new DatabaseContext())
			{
				recognitionConfigurationManager.SaveHasInternetAccess(recognitionConfiguration, databaseContext);
			}
		}

		/// <summary>
		/// Opens its own DatabaseContext, and whether a configuration is passed decides which
		/// SaveHasNoInternetAccess overload is called.
		/// </summary>
		private void HandleNotReachableException(NotReachableException e, RecognitionConfiguration recognitionConfiguration = null)
		{
			Logging.LogSection(LogSection.Recognition, LogLevel.Info, e.Message);
			using (var databaseContext = new DatabaseContext())
			{
				if (recognitionConfiguration == null)
				{
					recognitionConfigurationManager.SaveHasNoInternetAccess(configurationEnvironment, databaseContext);
				}
				else
				{
					recognitionConfigurationManager.SaveHasNoInternetAccess(recognitionConfiguration, databaseContext);
				}
			}
		}
	}
}
