using System;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;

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

        /// <summary>
        /// Mono hands a file input (HtmlInputFile) its posted file only when the page state lists the
        /// control as one that takes posted data, and this page keeps no state: the posted files go to
        /// their inputs here, before Load, as the .NET Framework's file input reads them itself.
        /// </summary>
        protected override void OnPreLoad(EventArgs e)
        {
            foreach (string key in IsPostBack ? Request.Files.AllKeys : new string[0])
            {
                var input = FindControl(key) as HtmlInputFile;
                if (input != null)
                {
                    ((IPostBackDataHandler)input).LoadPostData(key, Request.Form);
                }
            }
            base.OnPreLoad(e);
        }
    }
}
