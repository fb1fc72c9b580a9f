using System.Collections.Generic;
using LS.DAL;
using LS.Models;

namespace LS.Controllers
{
    /// <summary>
    /// Fills cloud scanning target models from their repository.
    /// </summary>
    internal static class ScanningTargetLoader
    {
        public static List<T> Load<T>(ScanningTargetRepository repository, string server) where T : ScanningTarget, new()
        {
            return ModelLoader.Load<T>(repository.GetTargets(server));
        }
    }
}
