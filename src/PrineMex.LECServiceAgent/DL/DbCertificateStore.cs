namespace PrineMex.LECServiceAgent.DL
{
    /// <summary>
    /// The database key and certificate the change tracking triggers encrypt the journal with.
    /// </summary>
    public static class DbCertificateStore
    {
        public const string CertificateName = "LecJournalCertificate";

        public const string SymetricKeyName = "LecJournalSymmetricKey";
    }
}
