using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>
    /// Whom an e-mail template's automatic reply goes to (htblemailtemplates.replytype).
    /// </summary>
    public enum ReplyType
    {
        None = 0,
        [Description("Reply to sender")]
        Sender = 1,
        [Description("Reply to sender and CC")]
        SenderAndCc = 2
    }
}
