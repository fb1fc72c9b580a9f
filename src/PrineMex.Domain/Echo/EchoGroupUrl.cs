using System;
using PrineMex.Domain;

namespace PrineMex.Domain.Echo
{
    /// <summary>
    /// Entity mapped by EchoGroupUrlMap.
    /// </summary>
    public class EchoGroupUrl
    {
        public Guid Id { get; set; }

        public Guid EchoGroupId { get; set; }

        public int SortOrder { get; set; }

        public virtual AsServer ScanServer { get; set; }
    }
}
