namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// The state column of an asset's custom data.
    /// </summary>
    public enum AssetCustomStateEnum
    {
        Active = 1,
        NonActive = 2,
        ChangeToWindows = 3
    }
}
