/*
 * Alert delivery protocols; SMTP is an uppercase alias of smtp, both 1.
 */
namespace PrineMex.BL.DatabaseCache
{
    public enum AlertProtocol
    {
        smtp = 1,
        ews = 2,
        SMTP = smtp
    }
}
