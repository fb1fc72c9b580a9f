namespace PrineMex.DL.Toolkit
{
    /// <summary>
    /// Outcome of a transactional run of ContextManager: the error message when it failed.
    /// </summary>
    public class ServiceResult
    {
        public string ErrorMessage { get; set; }

        public bool HasError
        {
            get { return !string.IsNullOrEmpty(this.ErrorMessage); }
        }
    }
}
