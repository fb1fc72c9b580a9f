/*
 * Host and kernel identity strings; checkIfValid hands back an Exception object rather than a
 * bool.
 */
using System;

internal interface IHostInfo
{
    string getHostName();

    string getKernelName();

    string getKernelRelease();

    string getKernelVersion();

    string getDescription();

    Exception checkIfValid();
}
