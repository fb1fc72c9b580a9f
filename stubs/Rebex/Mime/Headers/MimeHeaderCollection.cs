// Stands in for Rebex.Mime.Headers.MimeHeaderCollection (Rebex components, paid): the headers of a message, in order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Rebex.Mime.Headers
{
    public class MimeHeaderCollection : IEnumerable<MimeHeader>
    {
        private readonly List<MimeHeader> _headers = new List<MimeHeader>();

        public int Count => _headers.Count;

        /// <summary>The first header of that name (case-insensitive), or null.</summary>
        public MimeHeader this[string name] => _headers.FirstOrDefault(h => string.Equals(h.Name, name, StringComparison.OrdinalIgnoreCase));

        public void Add(string name, string value)
        {
            _headers.Add(new MimeHeader(name, string.Equals(name, "Return-Path", StringComparison.OrdinalIgnoreCase) ? new ReturnPath(value) : (object)value));
        }

        public IEnumerator<MimeHeader> GetEnumerator()
        {
            return _headers.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
