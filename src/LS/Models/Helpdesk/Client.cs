using System;

namespace LS.Models.Helpdesk
{
    /// <summary>
    /// A helpdesk user (htblusers): the person a ticket is for, and the person behind each agent.
    /// </summary>
    [Serializable]
    public class Client : CachedModel
    {
        public int ClientID { get; set; }
        public string Username { get; set; }
        public string Userdomain { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Telephone { get; set; }
        public string Mobile { get; set; }
        public string Fax { get; set; }
        public string Company { get; set; }
        public string Department { get; set; }
        public string Address { get; set; }
        public string Description { get; set; }
        public string Info { get; set; }
        public string Upn { get; set; }
        public string Img { get; set; }
        public string Metrocolor { get; set; }
        public int RoleID { get; set; }

        public Client Clone()
        {
            return (Client)CloneModel();
        }
    }
}
