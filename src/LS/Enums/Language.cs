namespace LS.Enums
{
    /// <summary>
    /// Languages of the console's texts (User.Lang); the value is the language id of the
    /// translation tables. English is the language the texts are written in.
    /// </summary>
    public enum Language
    {
        English = 1
    }
}
