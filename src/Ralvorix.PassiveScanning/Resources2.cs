using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[DebuggerNonUserCode]
internal sealed class Resources2
{
    private static ResourceManager resourceMan_0;
    private static CultureInfo resourceCulture_0;

    internal Resources2()
    {
    }

    internal static ResourceManager GetResourceManager()
    {
        if (resourceMan_0 == null)
        {
            resourceMan_0 = new ResourceManager(StringDecryptor.Decrypt(-264970756),
                typeof(Resources2).Assembly);
        }

        return resourceMan_0;
    }

    internal static CultureInfo GetCulture()
    {
        return resourceCulture_0;
    }

    internal static void SetCulture(CultureInfo culture)
    {
        resourceCulture_0 = culture;
    }

    internal static string GetMessageOne()
    {
        return GetResourceManager().GetString(StringDecryptor.Decrypt(-264973075), resourceCulture_0);
    }

    internal static string GetMessageTwo()
    {
        return GetResourceManager().GetString(StringDecryptor.Decrypt(-264973095), resourceCulture_0);
    }
}
