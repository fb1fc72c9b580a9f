/*
 * Names eight comparable fields numbered 1 to 8, so a default zero matches no member.
 */
namespace PrineMex.Enums
{
    public enum CompareEnum
    {
        Computername = 1,
        EventID = 2,
        Eventtype = 3,
        Logfile = 4,
        Source = 5,
        User = 6,
        Domain = 7,
        Message = 8
    }
}
