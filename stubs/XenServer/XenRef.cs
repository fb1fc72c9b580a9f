// Stands in for XenAPI.XenRef<T> of the XenServer SDK for .NET (not served): a reference to a
// server-side object, compared by its opaque reference.
namespace XenAPI
{
    public class XenRef<T>
    {
        public XenRef(string opaqueRef)
        {
            opaque_ref = opaqueRef;
        }

        public string opaque_ref { get; }

        public static implicit operator string(XenRef<T> xenRef)
        {
            return xenRef?.opaque_ref;
        }

        public override bool Equals(object obj)
        {
            return obj is XenRef<T> other && other.opaque_ref == opaque_ref;
        }

        public override int GetHashCode()
        {
            return opaque_ref?.GetHashCode() ?? 0;
        }

        public override string ToString()
        {
            return opaque_ref;
        }
    }
}
