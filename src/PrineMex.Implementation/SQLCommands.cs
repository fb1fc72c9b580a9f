using System.Data.Common;
using PrineMex.Utilities.Data;

/// <summary>
/// The insert, update and delete statements TableUpdater built for one table, kept so that later
/// saves of the table reuse them.
/// </summary>
internal sealed class SQLCommands
{
    public DbCommand DBInsertCommand { get; private set; }

    public DbCommand DBUpdateCommand { get; private set; }

    public DbCommand DBDeleteCommand { get; private set; }

    /// <summary>
    /// Three empty commands of the database's provider, to be filled by the caller.
    /// </summary>
    public static SQLCommands Create(IDB db)
    {
        return new SQLCommands
        {
            DBInsertCommand = db.NewDbCommand(),
            DBUpdateCommand = db.NewDbCommand(),
            DBDeleteCommand = db.NewDbCommand()
        };
    }
}
