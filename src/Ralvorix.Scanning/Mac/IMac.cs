namespace Ralvorix.Scanning.Mac
{
    /// <summary>
    /// An asset that can carry the result of a Mac scan.
    /// </summary>
    public interface IMac
    {
    }
}
