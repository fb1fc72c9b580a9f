namespace Ralvorix
{
    /// <summary>
    /// The signed-in web user as the older licence pages know it (htblusers.userid).
    /// </summary>
    public class SettingsUser
    {
        public int userid { get; set; }
    }
}
