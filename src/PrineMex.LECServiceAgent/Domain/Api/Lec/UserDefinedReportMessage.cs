using PrineMex.Domain.Lec;

namespace PrineMex.Domain.Api.Lec
{
    /// <summary>
    /// The definition of a user-defined report view, sent to the cloud platform.
    /// </summary>
    public class UserDefinedReportMessage : LecObject
    {
        public string ViewName { get; set; }

        public string Definition { get; set; }

        public string ChangedBy { get; set; }
    }
}
