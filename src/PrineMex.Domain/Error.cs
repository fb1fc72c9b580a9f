namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by ErrorMap.
    /// </summary>
    public class Error
    {
        public int ErrorId { get; set; }

        public int ErrorType { get; set; }

        public string Errormsg { get; set; }

        public string Scanserver { get; set; }
    }
}
