// Stands in for XenAPI.Failure of the XenServer SDK for .NET (not served): the error a host returns,
// with its error description (error code first, then its parameters).
using System;
using System.Collections.Generic;

namespace XenAPI
{
    public class Failure : Exception
    {
        public Failure(List<string> errorDescription)
            : base(errorDescription.Count > 0 ? string.Join(" ", errorDescription) : "XenAPI call failed")
        {
            ErrorDescription = errorDescription;
        }

        public List<string> ErrorDescription { get; }
    }
}
