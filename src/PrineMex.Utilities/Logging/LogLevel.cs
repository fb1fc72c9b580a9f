using System;

namespace PrineMex.Utilities.Logging
{
    /// <summary>
    /// How important a log line is. Each severity is one bit, so callers can ask for several at once
    /// (<c>LogLevel.FlowCtrl | LogLevel.Info</c>); the other names are the spellings the callers use
    /// for the same severities.
    /// </summary>
    [Flags]
    public enum LogLevel
    {
        Critical = 1,
        Alert = Critical,
        Highest = Critical,

        Error = 2,
        ERROR = Error,

        Warning = 4,
        WARNING = Warning,
        Warn = Warning,
        WARN = Warning,

        Important = 8,
        imp = Important,
        Essential = Important,
        Minimal = Important,

        Info = 16,
        INFO = Info,
        info = Info,
        Information = Info,
        Informational = Info,
        Informative = Info,
        I_0 = Info,

        Medium = 32,
        RareInfo = Medium,
        Queued = Medium,

        FlowCtrl = 64,
        NormalVerbose = FlowCtrl,
        Advanced = FlowCtrl,
        I_10 = FlowCtrl,

        Debug = 128,
        DEBUG = Debug,
        debug = Debug,
        DBG = Debug,
        Diagnostic = Debug,

        Verbose = 256,

        Trace = 512,
        TRACE = Trace,
        _7_TraceAll = Trace,

        Sensitive = 1024,

        ThirdParty = 2048,
        LogRebex = ThirdParty,

        any = Critical | Error | Warning | Important | Info | Medium | FlowCtrl | Debug | Verbose | Trace | Sensitive | ThirdParty
    }
}
