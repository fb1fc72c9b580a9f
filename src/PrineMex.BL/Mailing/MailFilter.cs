/*
 * Decides whether a mail message matches a case-insensitive regular-expression filter, yielding
 * TriState.Null when there is nothing to test. The base class wraps a raw Rebex message and hands
 * the wrapper to the subclass override. MailFilterRegex then tests either the message field chosen
 * by its FilterType or, when given a non-blank singleString, that string alone, using the pattern
 * and type fixed in its constructor.
 */
using System.Linq;
using System.Text.RegularExpressions;
using PrineMex.Utilities;
using PrineMex.Utilities.Logging;

#nullable enable

namespace PrineMex.BL.Mailing
{
    public abstract partial class MailFilter
    {
        public abstract TriState IsMatch(MessageInfoWrapper info, string singleString = "");

        /// <summary>
        /// A null message returns TriState.Null before wrapping; a null wrapper from CreateWrapper
        /// is still passed on, and the override answers it with Null as well.
        /// </summary>
        public TriState IsMatch(Rebex.Mail.MailMessage info, string singleString = "")
        {
            if (info == null) { return TriState.Null; }
            MessageInfoWrapper? mailInfo = MessageInfoWrapper.CreateWrapper(info);
            return IsMatch(mailInfo, singleString);
        }
    }

    public partial class MailFilterRegex : MailFilter
    {

        private readonly string _regex;

        public enum FilterType
        {
            subject = 1,
            attachement = 2,
            body = 3,
            sender = 4,
            domain = 5
        }

        private readonly FilterType _type;

        public MailFilterRegex(string regex, FilterType type)
        {
            _regex = regex;
            _type = type;
        }



        /// <summary>
        /// A non-blank singleString takes precedence over the message fields, so the FilterType is
        /// ignored then, though info must still be non-null.
        /// </summary>
        public override TriState IsMatch(MessageInfoWrapper? info, string singleString = "")
        {
            if (info == null)
            {
                Logging.LogSection(LogSection.ScanListener, LogLevel.ThirdParty, "MailFilterRegex IsMatch: msg是空");

                return TriState.Null;
            }

            if (string.IsNullOrWhiteSpace(singleString))
            {
                Logging.LogSection(LogSection.ScanListener, LogLevel.ThirdParty, "MailFilterRegex IsMatch: singleString==null");

                string[]? parts = null;
                // An enum value outside these five cases leaves parts null, which ends in
                // TriState.Null.
                switch (_type)
                {
                    case FilterType.subject:
                        parts = info.Subject;
                        break;
                    case FilterType.body:
                        parts = info.Body;
                        break;
                    case FilterType.attachement:
                        parts = info.Attachment;
                        break;
                    case FilterType.sender:
                        parts = info.Sender;
                        break;
                    case FilterType.domain:
                        parts = info.Domain;
                        break;
                }

                if (parts == null)
                {
                    Logging.LogSection(LogSection.ScanListener, LogLevel.ThirdParty, "MailFilterRegex IsMatch: 没有找到待匹配的" + _type.ToString());

                }
                if (string.IsNullOrWhiteSpace(_regex))
                {
                    Logging.LogSection(LogSection.ScanListener, LogLevel.ThirdParty, "MailFilterRegex IsMatch: 正则表达式_regex是空");
                }
                // Either a missing field or a blank pattern alone yields Null rather than a false
                // match.
                if (parts == null || string.IsNullOrWhiteSpace(_regex)) { return TriState.Null; }

                foreach (var s in parts)
                {
                    Logging.LogSection(LogSection.ScanListener, LogLevel.ThirdParty, "MailFilterRegex IsMatch: 循环" + _type.ToString() + " " + s + " | 正则表达式=" + _regex);

                }



                // The result is true if any non-null element matches, for example subject parts
                // [null, "Invoice 42"] with pattern "invoice". An empty array gives false, not
                // Null.
                return parts.Any(a => a != null && Regex.IsMatch(a, _regex, RegexOptions.IgnoreCase));
            }
            else
            {
                if (string.IsNullOrWhiteSpace(_regex))
                {
                    Logging.LogSection(LogSection.ScanListener, LogLevel.ThirdParty, "MailFilterRegex IsMatch: 正则表达式_regex是空");
                    return TriState.Null;
                }

                Logging.LogSection(LogSection.ScanListener, LogLevel.ThirdParty, "MailFilterRegex IsMatch: singleString=" + singleString + ";  正则表达式=" + _regex);

                // The bool result becomes a TriState; an invalid pattern makes Regex.IsMatch throw
                // ArgumentException, here and above.
                return Regex.IsMatch(singleString, _regex, RegexOptions.IgnoreCase);
            }

        }

    }
}
