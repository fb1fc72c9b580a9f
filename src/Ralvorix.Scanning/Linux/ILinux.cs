namespace Ralvorix.Scanning.Linux
{
    /// <summary>
    /// An asset that can carry the result of a Linux scan.
    /// </summary>
    public interface ILinux
    {
    }
}
