using System;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by SystemRecognitionQueueMap.
    /// </summary>
    public class SystemRecognitionQueue
    {
        public long Id { get; set; }

        public string MacAddress { get; set; }

        public DateTime DateAdded { get; set; }

        public int Priority { get; set; }
    }
}
