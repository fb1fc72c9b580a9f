namespace LS.Language
{
    /// <summary>
    /// Texts of the older configuration pages, in the current user's language.
    /// </summary>
    public static class dictionary
    {
        public static string Rule_not_found_
        {
            get { return Tr.Do("Rule not found", Tr.TranslationEncoding.Raw); }
        }
    }
}
