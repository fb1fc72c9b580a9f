using System.Collections.Generic;
using LS.Enums;

namespace LS.Models
{
    /// <summary>
    /// One page of the first-run wizard's credentials step: the kinds of credential it takes
    /// (Titles) and the form fields filled in for them.
    /// </summary>
    public class FirstRunCredential
    {
        public FirstRunCredential()
        {
            Titles = new List<FirstRunCredentialTitle>();
            Fields = new List<FirstRunCredentialField>();
        }

        public int Page { get; set; }
        public string Header { get; set; }
        public CredentialType Type { get; set; }
        public List<FirstRunCredentialTitle> Titles { get; set; }
        public List<FirstRunCredentialField> Fields { get; set; }
    }
}
