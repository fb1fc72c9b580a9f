namespace PrineMex.Utilities
{
    /// <summary>
    /// Yes, no or unknown. Converts from bool; as bool only True is true; as int True is 1, Null 0 and False -1.
    /// </summary>
    public struct TriState
    {
        private readonly int _value;

        private TriState(int value)
        {
            _value = value;
        }

        public static TriState True => new TriState(1);

        public static TriState False => new TriState(-1);

        public static TriState Null => new TriState(0);

        public static implicit operator TriState(bool value)
        {
            return value ? True : False;
        }

        public static implicit operator bool(TriState value)
        {
            return value._value > 0;
        }

        public static implicit operator int(TriState value)
        {
            return value._value;
        }

        public static bool operator ==(TriState left, TriState right)
        {
            return left._value == right._value;
        }

        public static bool operator !=(TriState left, TriState right)
        {
            return left._value != right._value;
        }

        public override bool Equals(object obj)
        {
            return obj is TriState other && other._value == _value;
        }

        public override int GetHashCode()
        {
            return _value;
        }

        public override string ToString()
        {
            return _value > 0 ? "True" : _value < 0 ? "False" : "Null";
        }
    }
}
