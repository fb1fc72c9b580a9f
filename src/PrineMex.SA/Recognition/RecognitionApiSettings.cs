namespace PrineMex.SA.Recognition
{
    /// <summary>
    /// The request format of the recognition API: the body's media type and the name of the header
    /// that carries the customer's recognition token.
    /// </summary>
    public static partial class RecognitionApiSettings
    {
        public const string MediaType = "application/json";

        public const string Token = "Token";
    }
}
