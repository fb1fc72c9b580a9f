namespace LS.Enums
{
    /// <summary>
    /// Levels of web console users above the permissions of their role.
    /// </summary>
    public enum UserLevel
    {
        Admin = 1
    }
}
