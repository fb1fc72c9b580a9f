using PrineMex.Utilities.Logging;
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

        public Error()
        {
        }

        public Error(ScanningErrorType errorType, string errormsg, string scanserver)
        {
            ErrorType = (int)errorType;
            Errormsg = errormsg;
            Scanserver = scanserver;
        }
    }
}
