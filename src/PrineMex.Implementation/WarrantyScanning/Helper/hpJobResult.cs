/*
 * Holds a job's identifier, status, count of processed products and estimated time.
 */
using System;

namespace PrineMex.WarrantyScanning.Helper
{
    public class hpJobResult
    {
        /// <summary>
        /// Set only by the constructor taking another hpJobResult, which stores that reference here
        /// and copies none of its properties.
        /// </summary>
        private hpJobResult jobResult;

        public hpJobResult(hpJobResult hpJobResult)
        {
            this.jobResult = hpJobResult;
        }

        public hpJobResult()
        {
        }

        public Guid jobId { get; set; }

        public string status { get; set; }

        public int productsProcessed { get; set; }

        public int estimatedTime { get; set; }
    }
}
