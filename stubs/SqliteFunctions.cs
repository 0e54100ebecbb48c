// Replacement for the original database provider (stand-in, not part of the module): the EF6 provider of
// System.Data.SQLite 1.0.115.5 writes SQL that calls functions only its own native build has. Running it on
// System.Data.SQLite 2.0.4 with SQLitePCLRaw's e_sqlite3, these are supplied here:
// last_rows_affected() (every INSERT) and CHARINDEX(needle, hay) (Contains, the lists' searches).
using System;
using System.Data;
using System.Data.SQLite;

namespace Lanravia.MySystemData
{
    public static class SqliteFunctions
    {
        private static readonly object Lock = new object();
        private static bool registered;

        /// <summary>
        /// Registers the global functions once and binds last_rows_affected() each time the connection opens.
        /// </summary>
        public static SQLiteConnection Bind(SQLiteConnection connection)
        {
            lock (Lock)
            {
                if (!registered)
                {
                    SQLiteFunction.RegisterFunction(typeof(CharIndex));
                    registered = true;
                }
            }
            connection.StateChange += (sender, e) =>
            {
                if (e.CurrentState == ConnectionState.Open)
                    connection.BindFunction(new SQLiteFunctionAttribute("last_rows_affected", 0, FunctionType.Scalar), new LastRowsAffected(connection));
            };
            return connection;
        }

        private class LastRowsAffected : SQLiteFunction
        {
            private readonly SQLiteConnection connection;
            public LastRowsAffected(SQLiteConnection connection) { this.connection = connection; }
            public override object Invoke(object[] args) { return (long)connection.Changes; }
        }

        /// <summary>1-based position of the needle in the text, 0 when absent.</summary>
        [SQLiteFunction(Name = "CHARINDEX", Arguments = 2, FuncType = FunctionType.Scalar)]
        private class CharIndex : SQLiteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[0] == null || args[1] == null || args[0] is DBNull || args[1] is DBNull) return 0L;
                return (long)Convert.ToString(args[1]).IndexOf(Convert.ToString(args[0]), StringComparison.Ordinal) + 1;
            }
        }
    }
}
