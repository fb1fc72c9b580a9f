using System;
using System.Collections.Generic;

namespace PrineMex.BL
{
    public partial class FirstRunManager
    {
        /// <summary>
        /// Runs the first-start steps, each in its own unit of work, and returns the name and error of every step
        /// that failed; a failed step does not stop the next.
        /// </summary>
        public List<Tuple<string, Exception>> Run()
        {
            var failures = new List<Tuple<string, Exception>>();
            try
            {
                using (var unitOfWork = _dbContextFactory.Create())
                {
                    UpdateMyAsServer(unitOfWork);
                }
            }
            catch (Exception ex)
            {
                failures.Add(Tuple.Create(nameof(UpdateMyAsServer), ex));
            }
            return failures;
        }
    }
}
