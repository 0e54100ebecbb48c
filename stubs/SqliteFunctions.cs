// Replacement for the original database provider (stand-in, not part of the module): the EF6 provider of
// System.Data.SQLite 1.0.115.5 writes SQL that calls functions only its own native build has. Running it on
// System.Data.SQLite 2.0.4 with SQLitePCLRaw's e_sqlite3, these are supplied here:
// last_rows_affected() (every INSERT), CHARINDEX(needle, hay[, start]) (Contains/StartsWith/IndexOf) and
// Reverse(s) (EndsWith).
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
                    SQLiteFunction.RegisterFunction(typeof(CharIndex2));
                    SQLiteFunction.RegisterFunction(typeof(CharIndex3));
                    SQLiteFunction.RegisterFunction(typeof(Reverse));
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

        /// <summary>1-based position of the needle in the text from start, 0 when absent.</summary>
        private static long IndexOf(object needle, object hay, long start)
        {
            if (needle == null || hay == null || needle is DBNull || hay is DBNull) return 0;
            var text = Convert.ToString(hay);
            if (start < 1) start = 1;
            if (start > text.Length + 1) return 0;
            return text.IndexOf(Convert.ToString(needle), (int)start - 1, StringComparison.Ordinal) + 1;
        }

        [SQLiteFunction(Name = "CHARINDEX", Arguments = 2, FuncType = FunctionType.Scalar)]
        private class CharIndex2 : SQLiteFunction
        {
            public override object Invoke(object[] args) { return IndexOf(args[0], args[1], 1); }
        }

        [SQLiteFunction(Name = "CHARINDEX", Arguments = 3, FuncType = FunctionType.Scalar)]
        private class CharIndex3 : SQLiteFunction
        {
            public override object Invoke(object[] args) { return IndexOf(args[0], args[1], Convert.ToInt64(args[2])); }
        }

        [SQLiteFunction(Name = "Reverse", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class Reverse : SQLiteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[0] == null || args[0] is DBNull) return args[0];
                var chars = Convert.ToString(args[0]).ToCharArray();
                Array.Reverse(chars);
                return new string(chars);
            }
        }
    }
}
