namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// States (tblAssetCustom.State) given to assets the service makes without having scanned them.
    /// </summary>
    public static class CustomFieldState
    {
        /// <summary>An asset whose machine could not be reached: stored as not active.</summary>
        public const int NotAvailable = (int)AssetCustomStateEnum.NonActive;
    }
}
