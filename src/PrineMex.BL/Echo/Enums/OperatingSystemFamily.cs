/*
 * Operating system families numbered from 1, so default 0 names none.
 */
namespace PrineMex.BL.Echo.Enums
{
    public enum OperatingSystemFamily
    {
        Windows = 1,
        Mac = 2,
        Linux = 3
    }
}
