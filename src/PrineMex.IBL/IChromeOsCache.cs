/*
 * Exposes cached ChromeOS scanning targets, with a forced refresh and an update that takes an
 * optional last-update time.
 */
using PrineMex.Domain.ScanningTargets;
using System;
using System.Collections.Generic;

namespace PrineMex.IBL
{
    public interface IChromeOsCache
    {
        IList<ChromeOsScanningTarget> ScanningTargets { get; }
        void ForceUpdate();
        void Update(DateTime? lastUpdate);
    }
}
