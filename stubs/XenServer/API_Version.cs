// Stands in for XenAPI.API_Version of the XenServer SDK for .NET (not served):
// the API version a session logs in with.
namespace XenAPI
{
    public enum API_Version
    {
        API_1_1,
        API_1_2,
        API_1_3,
        API_1_4,
        API_1_5,
        API_1_6,
        API_1_7,
        API_1_8,
        API_1_9,
        API_1_10,
        API_2_0,
        API_2_1,
        API_2_2,
        API_2_3,
        API_2_4,
        API_2_5,
        API_2_6,
        API_2_7,
        API_2_8,
        API_2_9,
        API_2_10,
        API_2_11,
        API_2_12,
        API_2_13,
        API_2_14,
        API_2_15,
        API_2_16,
        API_2_20,
        API_2_21,
        unknown
    }
}
