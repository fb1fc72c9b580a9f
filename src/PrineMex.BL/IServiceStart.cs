/*
 * Starts and stops a sweeper; disposable, so owners should release it.
 */
using System;

namespace PrineMex.BL
{
    public interface IServiceStart : IDisposable
    {
        void StartSweeper();

        void StopSweeper();
    }
}
