namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// A scan error recorded for an asset (entity mapped by AssetErrorMap).
    /// </summary>
    public class AssetError
    {
        public int Teller { get; set; }

        public int AssetId { get; set; }

        public string CFGname { get; set; }

        public AssetErrorType Errortype { get; set; }

        public string ErrorText { get; set; }
    }
}
