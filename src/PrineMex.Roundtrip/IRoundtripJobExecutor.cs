/*
 * Contract for sending roundtrip result messages, for one entity or many, and for releasing held
 * resources.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrineMex.Roundtrip
{
    public interface IRoundtripJobExecutor : IDisposable
    {
        Task SendRoundtripMessageAsync(RoundtripEntity entity);
        Task SendRoundtripMessageAsync(IEnumerable<RoundtripEntity> entities);
    }
}
