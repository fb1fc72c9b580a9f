using System;
using System.Linq;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.Recognition;

namespace PrineMex.DL.Repositories.Recognition
{
    public partial class DeviceRecognitionRepository
    {
        /// <summary>
        /// Removes recognitions made before the date whose MAC address has no fingerprint left;
        /// returns the number of rows removed.
        /// </summary>
        public int RemoveOldAndUnlinked(DateTime dateTimeToDelete)
        {
            using (var cm = new ContextManager(DbContextFactory))
            {
                var fingerPrints = cm.Context.Set<DeviceFingerPrint>();
                return RemoveBy(x => x.RecognitionDate < dateTimeToDelete && !fingerPrints.Any(f => f.MacAddress == x.MacAddress), cm.Context);
            }
        }
    }
}
