using System.ServiceProcess;

namespace PrineMex
{
    /// <summary>
    /// The Windows service "prinemex": starts and stops the scanning service.
    /// </summary>
    public class PrineMexService : ServiceBase
    {
        private readonly PrineMex _prineMex = new PrineMex();

        public PrineMexService()
        {
            ServiceName = "prinemex";
        }

        protected override void OnStart(string[] args)
        {
            _prineMex.Start();
        }

        protected override void OnStop()
        {
            _prineMex.Stop();
        }
    }
}
