using System.Web.SessionState;
using System.Web.UI;

namespace LS
{
    /// <summary>
    /// A page that keeps no view state: nothing is written to the page and nothing read back on
    /// a postback (control values come from the posted form). The page works with the session's
    /// user, so it takes the session.
    /// </summary>
    public class NoViewStatePage : Page, IRequiresSessionState
    {
        /// <summary>
        /// The logged-in web console user (not the request's Windows principal): pages write
        /// User.Current() and User.IsInRole(permission).
        /// </summary>
        public new User User
        {
            get { return User.Current(); }
        }

        protected override void SavePageStateToPersistenceMedium(object state)
        {
        }

        protected override object LoadPageStateFromPersistenceMedium()
        {
            return null;
        }
    }
}
