/*
 * Contract for reading, removing and recording internet access on a RecognitionConfiguration, per
 * ConfigurationEnvironment. Each call takes the database context from the caller, and the read is
 * asynchronous.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.IDL;
using System.Threading.Tasks;

namespace PrineMex.IBL.Configuration
{
    public interface IRecognitionConfigurationManager
    {
        Task<RecognitionConfiguration> GetRecognitionConfiguration(ConfigurationEnvironment environment, IDbContext context);
        /// <summary>
        /// This is the only member where the context is optional, defaulting to null. Every other
        /// member requires one.
        /// </summary>
        void RemoveRecognitionConfiguration(RecognitionConfiguration config, IDbContext context = null);
        void SaveHasInternetAccess(RecognitionConfiguration recognitionConfiguration, IDbContext context);
        void SaveHasNoInternetAccess(RecognitionConfiguration recognitionConfiguration, IDbContext context);
        /// <summary>
        /// This overload takes an environment instead of a loaded configuration object.
        /// </summary>
        void SaveHasNoInternetAccess(ConfigurationEnvironment environment, IDbContext context);
    }
}
