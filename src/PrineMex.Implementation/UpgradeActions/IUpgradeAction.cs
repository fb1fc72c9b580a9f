/*
 * One upgrade step, run with a version string the caller passes.
 */
namespace PrineMex.UpgradeActions
{
    public interface IUpgradeAction
    {
        void Execute(string version);
    }
}
