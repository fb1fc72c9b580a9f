namespace LS.Models
{
    /// <summary>
    /// One check an installation must pass before it can link with the cloud platform. Number
    /// ties the row on the page to the check's result; the messages are HTML.
    /// </summary>
    public class PrerequisiteObject
    {
        public PrerequisiteObject(int number, string name, string errorMessage, string alternateErrorMessage = "")
        {
            Number = number;
            Name = name;
            ErrorMessage = errorMessage;
            AlternateErrorMessage = alternateErrorMessage;
        }

        public int Number { get; private set; }
        public string Name { get; private set; }
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Shown instead of ErrorMessage when the check could not run: the database login lacks
        /// rights, or the scanning service is down.
        /// </summary>
        public string AlternateErrorMessage { get; private set; }
    }
}
