namespace PrineMex.Domain.PhoneHome
{
    /// <summary>
    /// How the reported update action ended (AutoUpdatePhoneHome.ActionResult).
    /// </summary>
    public enum PhoneHomeActionResult
    {
        Success = 1,
        Failed = 2
    }
}
