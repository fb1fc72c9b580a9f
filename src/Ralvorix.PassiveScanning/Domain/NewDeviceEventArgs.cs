/*
 * Event payload carrying one CaptureDetails record; the reference is fixed at construction, but
 * the record itself stays mutable.
 */
using System;

namespace Ralvorix.PassiveScanning.Domain
{
    public class NewDeviceEventArgs : EventArgs
    {
        private readonly CaptureDetails _device;

        public NewDeviceEventArgs(CaptureDetails device)
        {
            _device = device;
        }

        public CaptureDetails Device => _device;
    }
}
