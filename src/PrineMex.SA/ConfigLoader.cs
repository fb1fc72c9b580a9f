namespace PrineMex.SA
{
    /// <summary>
    /// The scripts the service agents run on remote hosts.
    /// </summary>
    public static class ConfigLoader
    {
        /// <summary>
        /// A POSIX shell script for Linux hosts that prints one line of whole numbers separated by
        /// commas, in the order of PerformanceCountersAgent.SshPerformanceCounters: CPU use (%),
        /// memory used and available (bytes), disk transfers, writes and reads per second, network
        /// bytes per second in total, sent and received, bytes used on the root file system and
        /// its free share (%). Rates are measured over one second from /proc. Every statement ends
        /// with ";" so the script also runs with its line breaks removed.
        /// </summary>
        public static string GetSshPerformanceCountersScript()
        {
            return string.Join(Constants.NewLineString,
                "read c u ni s i w q sq st r < /proc/stat;",
                "d1=$(awk '$3 ~ /^(sd[a-z]+|vd[a-z]+|xvd[a-z]+|hd[a-z]+|nvme[0-9]+n[0-9]+|mmcblk[0-9]+)$/ {r+=$4; w+=$8} END {print r+0, w+0}' /proc/diskstats);",
                "n1=$(awk -F'[: ]+' 'NR>2 && $2 != \"lo\" {rx+=$3; tx+=$11} END {print rx+0, tx+0}' /proc/net/dev);",
                "sleep 1;",
                "read c u2 ni2 s2 i2 w2 q2 sq2 st2 r2 < /proc/stat;",
                "d2=$(awk '$3 ~ /^(sd[a-z]+|vd[a-z]+|xvd[a-z]+|hd[a-z]+|nvme[0-9]+n[0-9]+|mmcblk[0-9]+)$/ {r+=$4; w+=$8} END {print r+0, w+0}' /proc/diskstats);",
                "n2=$(awk -F'[: ]+' 'NR>2 && $2 != \"lo\" {rx+=$3; tx+=$11} END {print rx+0, tx+0}' /proc/net/dev);",
                "busy=$(( (u2+ni2+s2+q2+sq2+st2) - (u+ni+s+q+sq+st) )); idle=$(( (i2+w2) - (i+w) )); all=$(( busy + idle ));",
                "cpu=0; if [ $all -gt 0 ]; then cpu=$(( 100 * busy / all )); fi;",
                "mt=$(awk '/^MemTotal:/ {print $2}' /proc/meminfo); ma=$(awk '/^MemAvailable:/ {print $2}' /proc/meminfo);",
                "set -- $d1 $d2; rd=$(( $3 - $1 )); wr=$(( $4 - $2 ));",
                "set -- $n1 $n2; rx=$(( $3 - $1 )); tx=$(( $4 - $2 ));",
                "set -- $(df -P -k / | awk 'NR==2 {sub(\"%\", \"\", $5); print $3, $5}');",
                "echo \"$cpu,$(( (mt - ma) * 1024 )),$(( ma * 1024 )),$(( rd + wr )),$wr,$rd,$(( rx + tx )),$tx,$rx,$(( $1 * 1024 )),$(( 100 - $2 ))\";");
        }
    }
}
