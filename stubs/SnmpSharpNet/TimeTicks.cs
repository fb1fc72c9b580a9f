// Stands in for SnmpSharpNet.TimeTicks (SnmpSharpNet, not served): hundredths of a second, e.g. sysUpTime.
using System.Globalization;

namespace SnmpSharpNet
{
    public class TimeTicks : UInteger32
    {
        public TimeTicks(uint value)
            : base(value)
        {
        }

        internal override byte Tag => Ber.TimeTicksTag;

        public long Milliseconds => (long)Value * 10;

        /// <summary>"1d 2h 3m 4s 50ms".</summary>
        public override string ToString()
        {
            var ms = Milliseconds;
            return string.Format(CultureInfo.InvariantCulture, "{0}d {1}h {2}m {3}s {4}ms",
                ms / 86400000, ms / 3600000 % 24, ms / 60000 % 60, ms / 1000 % 60, ms % 1000);
        }
    }
}
