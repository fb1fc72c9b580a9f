namespace PrineMex.Domain.PhoneHome
{
    /// <summary>
    /// What an update report tells the phone-home service was done (AutoUpdatePhoneHome.Action).
    /// </summary>
    public enum PhoneHomeAction
    {
        Update = 1,
        Rollback = 2
    }
}
