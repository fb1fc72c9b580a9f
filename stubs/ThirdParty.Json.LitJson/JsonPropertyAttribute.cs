// Stands in for ThirdParty.Json.LitJson.JsonPropertyAttribute of AWSSDK.Core 3.x (the LitJson copy
// bundled with the AWS SDK), which AWSSDK.Core 4.x dropped; only the parameterless use is called.
using System;

namespace ThirdParty.Json.LitJson
{
    /// <summary>
    /// Marks a property as one LitJson serializes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class JsonPropertyAttribute : Attribute
    {
    }
}
