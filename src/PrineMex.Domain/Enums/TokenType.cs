namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// The kinds of licence token the cloud hands out.
    /// </summary>
    public enum TokenType
    {
        AssetRecognition = 0,
        AutoUpdate = 1
    }
}
