using PrineMex.Utilities;

namespace PrineMex.BL.Mailing
{
    public abstract partial class MailFilter
    {
        /// <summary>
        /// Matches the filter against one text, such as an attachment's file name or Content-ID.
        /// Only a match counts: a blank text or a filter without pattern matches nothing.
        /// </summary>
        public bool CompareFilter(string text)
        {
            return !string.IsNullOrWhiteSpace(text) && IsMatch(new Rebex.Mail.MailMessage(), text) == TriState.True;
        }
    }
}
