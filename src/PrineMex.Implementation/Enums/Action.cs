/*
 * Defines three change kinds numbered 1 to 3; a default zero matches none.
 */
namespace PrineMex.Enums
{
    public enum Action
    {
        Added = 1,
        Deleted = 2,
        Changed = 3
    }
}
