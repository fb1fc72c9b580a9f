namespace PrineMex.Domain.Lec
{
    /// <summary>
    /// Entity mapped by CloudPrerequisitiesCheckMap.
    /// </summary>
    public class CloudPrerequisitesCheck
    {
        public int CloudPrerequisitesCheckId { get; set; }

        public string ServerName { get; set; }

        public int HasServiceTls1Dot2 { get; set; }

        public int HasServiceInternetAccess { get; set; }
    }
}
