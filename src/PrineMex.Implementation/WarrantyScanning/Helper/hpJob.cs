/*
 * Holds a job's Guid identifier and its estimated time as an integer.
 */
using System;

namespace PrineMex.WarrantyScanning.Helper
{
    public class hpJob
    {
        public Guid jobId { get; set; }

        public int estimatedTime { get; set; }
    }
}
