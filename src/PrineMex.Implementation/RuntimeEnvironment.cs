using System;

internal static class RuntimeEnvironment
{
    /// <summary>
    /// Computed once per process; a failing type lookup counts as not running on Mono.
    /// </summary>
    private static readonly bool monoInit;

    /// <summary>
    /// Static constructor.
    /// </summary>
    static RuntimeEnvironment()
    {
        try
        {
            monoInit = Type.GetType("Mono.Runtime") != null;
        }
        catch
        {
            monoInit = false;
        }
    }

    /// <summary>
    /// Is the service running in Mono?
    /// </summary>
    /// <returns></returns>
    public static bool IsMono()
    {
        return monoInit;
    }
}
