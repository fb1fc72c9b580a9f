// Stands in for ActiveQueryBuilder.Core.MetadataType: the kinds of database objects, as flags, that
// the object tree can expand by default.
using System;

namespace ActiveQueryBuilder.Core
{
    [Flags]
    public enum MetadataType
    {
        None = 0,
        Server = 1,
        Database = 2,
        Schema = 4,
        Package = 8,
        Namespaces = Server | Database | Schema | Package,
        Table = 16,
        View = 32,
        Procedure = 64,
        Synonym = 128,
        Objects = Table | View | Procedure | Synonym,
        Field = 256,
        ObjectMetadata = 512,
        Parameter = 1024,
        Aggregate = 2048,
        UserField = 4096,
        All = 65535
    }
}
