namespace PrineMex.UpgradeActions
{
    /// <summary>
    /// The upgrade action "prefillrecognition": fills the recognition data of existing assets.
    /// </summary>
    public interface IPrefillRecognition : IUpgradeAction
    {
    }
}
