namespace PrineMex.Domain.Api.Lec
{
    /// <summary>
    /// Keys of the JSON body of a Kinesis record: {"records":[{"metadata":{...}},row,row,...]}.
    /// </summary>
    public static class LsStandardKeys
    {
        public const string Root = "metadata";

        public const string RecordsPrefix = "{\"records\":[";
    }
}
