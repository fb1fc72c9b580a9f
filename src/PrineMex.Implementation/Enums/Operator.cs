/*
 * Lists four comparison operators numbered 1 to 4, leaving zero without a member.
 */
namespace PrineMex.Enums
{
    public enum Operator
    {
        Equal = 1,
        NotEqual = 2,
        Like = 3,
        NotLike = 4
    }
}
