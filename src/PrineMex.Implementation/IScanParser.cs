/*
 * Runs with a cancellation token and parses a named stream into an LSScanInfo.
 */
using System.IO;
using System.Threading;
using PrineMex.Utilities.BaseClasses;

internal interface IScanParser
{
    void Run(CancellationToken cancellationToken);

    LSScanInfo ParseScan(Stream stream, string name);
}
