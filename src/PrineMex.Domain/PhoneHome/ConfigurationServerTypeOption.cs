namespace PrineMex.Domain.PhoneHome
{
    /// <summary>
    /// The kind of component an update report comes from (AutoUpdatePhoneHome.ComponentType).
    /// </summary>
    public enum ConfigurationServerTypeOption
    {
        AssetState = 1
    }
}
