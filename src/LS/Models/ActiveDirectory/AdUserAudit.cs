using System;

namespace LS.Models.ActiveDirectory
{
    /// <summary>
    /// The account state of a directory user: enabled, expiry, lockout, logon and password
    /// settings (dates in GMT).
    /// </summary>
    public class AdUserAudit
    {
        public bool IsEnabled { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public DateTime? LockoutDate { get; set; }
        public DateTime? LastLogon { get; set; }
        public DateTime? PasswordLastSet { get; set; }
        public bool? PasswordRequired { get; set; }
        public bool? PasswordNeverExpires { get; set; }
        public DateTime? PasswordExpirationDate { get; set; }
        public bool? UserCannotChangePassword { get; set; }
        public DateTime? PasswordChangeableDate { get; set; }
    }
}
