namespace LS.Models.ActiveDirectory
{
    /// <summary>
    /// The organization data of a directory user with the user's manager.
    /// </summary>
    public class AdUserOrganization
    {
        public string Company { get; set; }
        public string Division { get; set; }
        public string Department { get; set; }
        public string Office { get; set; }
        public string Title { get; set; }
        public string EmployeeId { get; set; }
        public string EmployeeNumber { get; set; }
        public string EmployeeType { get; set; }
        public string ManagerUserdomain { get; set; }
        public string ManagerUsername { get; set; }
        public string ManagerDisplayname { get; set; }
    }
}
