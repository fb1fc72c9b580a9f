// Stands in for Rebex.Net.Pop3ListFields (Rebex components, paid): what a POP3 message list reads of each message.
using System;

namespace Rebex.Net
{
    [Flags]
    public enum Pop3ListFields
    {
        SequenceNumber = 0,
        UniqueId = 1,
    }
}
