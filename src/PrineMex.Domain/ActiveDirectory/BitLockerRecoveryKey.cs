namespace PrineMex.Domain.ActiveDirectory
{
    /// <summary>
    /// Entity mapped by BitLockerRecoveryKeyMap.
    /// </summary>
    public class BitLockerRecoveryKey
    {
        public int Id { get; set; }

        public int AdObjectId { get; set; }

        public string RecoveryKey { get; set; }
    }
}
