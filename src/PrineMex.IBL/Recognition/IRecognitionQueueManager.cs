/*
 * Contract for a queue of SystemRecognitionQueue items. It supports peek, dequeue and delete by a
 * batch of ids, enqueuing one MAC with a priority, and bulk queueing of new, updated and expired
 * devices.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;
using System.Collections.Generic;

namespace PrineMex.IBL.Recognition
{
    public interface IRecognitionQueueManager
    {
        IList< SystemRecognitionQueue > Peek(IDbContext context = null);
        IList< SystemRecognitionQueue > Dequeue(IDbContext context = null);
        bool DeleteBatchFromQueue( IList< long > ids , IDbContext context = null);

        bool TryEnqueueDevice( string mac, RecognitionQueuePriority priority, IDbContext context );
        void QueueNewDevices();
        void QueueUpdatedDevices();
        void QueueExpiredDevices( int recognitionRescanFrequencyInDays );
    }

    /// <summary>
    /// The values are explicit and spaced by two: New is 1, IsDirty is 3 and Rescan is 5.
    /// </summary>
    public enum RecognitionQueuePriority
    {
        New = 1 ,
        IsDirty = 3,
        Rescan = 5,
    }
}
