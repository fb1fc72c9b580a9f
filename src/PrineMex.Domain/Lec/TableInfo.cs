using System.Collections.Generic;
using PrineMex.Domain.Lec.Enums;

namespace PrineMex.Domain.Lec
{
    /// <summary>
    /// A table and the tables it depends on, used to order tables by their foreign keys.
    /// </summary>
    public class TableInfo
    {
        public TableInfo(string name)
        {
            this.Name = name;
        }

        public string Name { get; }

        /// <summary>
        /// The names of the tables this table is linked to by foreign keys.
        /// </summary>
        public List<string> ReferencedBy { get; } = new List<string>();

        public RefType RefType { get; private set; }

        /// <summary>
        /// How deep the reference chain below this table goes.
        /// </summary>
        public int RefDepth { get; set; }

        public void AddRefType(RefType refType)
        {
            this.RefType |= refType;
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
