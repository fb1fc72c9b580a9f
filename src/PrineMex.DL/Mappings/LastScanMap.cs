/*
 * Maps the LastScan entity onto the Lastscan table, in dbo unless another schema is given. Every
 * column's SQL type name goes through the base class's GetDbType, and all four columns are
 * required.
 */
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    public class LastScanMap  : LsEntityTypeConfiguration<LastScan>
    {
        public LastScanMap() : this("dbo")
        {
        }

        public LastScanMap(string schema)
        {
            ToTable("Lastscan", schema);
            // The composite key allows at most one row for each AssetID and CFGcode pair, and the
            // order in the anonymous type sets the key's column order.
            HasKey(l => new {l.AssetID, l.CFGcode});
            Property(l => l.AssetID)
                .HasColumnName("AssetID")
                .HasColumnType(GetDbType ("int"))
                .IsRequired();

            Property(l => l.CFGcode)
                .HasColumnName("CFGcode")
                .HasColumnType(GetDbType ("int"))
                .IsRequired();

            Property(l => l.Lasttime)
                .HasColumnName("LASTtime")
                .HasColumnType(GetDbType ("datetime"))
                .IsRequired();

            // No precision is configured for this decimal, unlike the decimal columns of
            // IpLocationMap.
            Property(l => l.Scantime)
                .HasColumnName("scantime")
                .HasColumnType(GetDbType ("decimal"))
                .IsRequired();
        }
    }
}
