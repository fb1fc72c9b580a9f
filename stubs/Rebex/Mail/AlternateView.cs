// Stands in for Rebex.Mail.AlternateView (Rebex components, paid): another form of the body, such as a calendar invitation.
namespace Rebex.Mail
{
    public class AlternateView : AttachmentBase
    {
        internal AlternateView()
        {
        }
    }
}
