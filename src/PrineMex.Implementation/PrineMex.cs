/*
 * Controls the scanning service lifecycle. The constructor loads log4net settings from
 * Log4Net.config beside the executing assembly, then initializes the application logging. Start
 * builds the dependency container once and starts the sweeper, and Stop reverses that. Stop uses
 * _serviceStart directly, so it needs a prior successful Start. Because Stop clears the instance,
 * a later Start rebuilds the container.
 */
using System;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using PrineMex.Interfaces;
using log4net;
using log4net.Config;
using PrineMex.BL;
using PrineMex.Utilities.Logging;

namespace PrineMex
{
    /// <summary>
    /// Sets up logging and the dependency container, and starts or stops the scanning service.
    /// </summary>
    public class PrineMex : IPrineMex
    {
        private static readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private IServiceStart _serviceStart;

        /// <summary>
        /// Default constructor
        /// </summary>
        public PrineMex()
        {
            XmlConfigurator.Configure(new FileInfo(Path.Combine(
                Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Log4Net.config")));
            _logger.Info("Logging initialized");
            Logging.Initialize();
        }

        private void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            _logger.Error("Unhandled exception", (Exception)e.ExceptionObject);
        }

        public void Start()
        {
            // Sends unhandled exceptions from anywhere in the app domain to the log4net logger.
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
            // The container is built only when no service instance exists, which is on the first
            // Start or after Stop.
            if (_serviceStart == null)
            {
                try
                {
                    DiContainer.Initialize();
                    _serviceStart = DiContainer.GetInstance<IServiceStart>();
                }
                catch (Exception ex)
                {
                    // Only the message is logged. The bare throw keeps the original stack, so the
                    // caller still sees the failure.
                    _logger.Error($@"Error: {ex.Message}");
                    throw;
                }
            }

            try
            {
                _serviceStart.StartSweeper();
            }
            catch (Exception ex)
            {
                // A sweeper start failure is logged and rethrown, but _serviceStart stays set, so
                // the next Start skips container setup.
                _logger.Error($@"Error: {ex.Message}");
                throw;
            }
        }

        public void Stop()
        {
            _serviceStart.StopSweeper();
            // The container is disposed after the sweeper stops, and clearing _serviceStart lets a
            // later Start re-initialize it.
            DiContainer.Dispose();
            _serviceStart = null;
        }
    }
}
