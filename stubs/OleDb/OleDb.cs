// Stand-in for the Jet OLE DB provider (System.Data.OleDb): Mono doesn't implement OleDb and the
// Jet engine is a Windows component. It hands the SQL that this program sends on to SQLite
// (Mono.Data.Sqlite), and behaves as Jet does for that SQL, with only the members the program calls.
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public enum OleDbType
    {
        BigInt = 20,
        Integer = 3,
        UnsignedInt = 19,
        VarChar = 200
    }

    public sealed class OleDbParameter
    {
        public object Value { get; set; }
    }

    public sealed class OleDbParameterCollection
    {
        internal readonly List<OleDbParameter> Items = new List<OleDbParameter>();

        /// <summary>Jet binds by position: the name is not used.</summary>
        public OleDbParameter Add(string parameterName, OleDbType oleDbType)
        {
            OleDbParameter parameter = new OleDbParameter();
            Items.Add(parameter);
            return parameter;
        }

        public OleDbParameter this[int index]
        {
            get { return Items[index]; }
        }
    }

    public sealed class OleDbConnection : IDisposable
    {
        internal readonly SqliteConnection Sqlite;

        static OleDbConnection()
        {
            SqliteFunction.RegisterFunction(typeof(NowFunction));
            SqliteFunction.RegisterFunction(typeof(DateAddFunction));
        }

        /// <summary>Opens the file that Data Source names, relative to the current folder as Jet does.</summary>
        public OleDbConnection(string connectionString)
        {
            string file = Regex.Match(connectionString, "Data Source=([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value;
            Sqlite = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, FailIfMissing = true }.ToString());
        }

        public ConnectionState State
        {
            get { return Sqlite.State; }
        }

        public void Open()
        {
            Sqlite.Open();
        }

        public void Close()
        {
            Sqlite.Close();
        }

        public void Dispose()
        {
            Sqlite.Dispose();
        }
    }

    public sealed class OleDbCommand : IDisposable
    {
        private readonly string commandText;
        private readonly OleDbConnection connection;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            commandText = cmdText;
            this.connection = connection;
            Parameters = new OleDbParameterCollection();
        }

        public OleDbParameterCollection Parameters { get; private set; }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = ToSqlite(commandText, Parameters, connection))
            {
                return command.ExecuteNonQuery();
            }
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand command = ToSqlite(commandText, Parameters, connection))
            {
                return command.ExecuteScalar();
            }
        }

        public void Dispose()
        {
        }

        /// <summary>Rewrites Jet's SQL for SQLite and binds the parameters by position.</summary>
        internal static SqliteCommand ToSqlite(string sql, OleDbParameterCollection parameters, OleDbConnection connection)
        {
            List<object> values = new List<object>();
            foreach (OleDbParameter parameter in parameters.Items)
            {
                values.Add(parameter.Value);
            }
            // alter table [T] alter column C counter(1,1): T's numbering starts again at 1 once T is empty
            Match reset = Regex.Match(sql, @"^\s*alter\s+table\s+\[(\w+)\]\s+alter\s+column\s+\w+\s+counter\(1,1\)\s*$", RegexOptions.IgnoreCase);
            if (reset.Success)
            {
                sql = "delete from sqlite_sequence where name=@T";
                values = new List<object> { reset.Groups[1].Value };
            }
            // select top N ...: the first N rows
            Match top = Regex.Match(sql, @"^\s*select\s+top\s+(\d+)\s", RegexOptions.IgnoreCase);
            if (top.Success)
            {
                sql = "select " + sql.Substring(top.Length) + " limit " + top.Groups[1].Value;
            }
            // each @name is a placeholder, whatever its name, bound in the order the values were added
            int position = 0;
            sql = Regex.Replace(sql, @"@\w+", m => "@p" + position++);
            SqliteCommand command = new SqliteCommand(sql, connection.Sqlite);
            for (int i = 0; i < position && i < values.Count; i++)
            {
                command.Parameters.AddWithValue("@p" + i, values[i]);
            }
            return command;
        }
    }

    public sealed class OleDbDataAdapter : IDisposable
    {
        private readonly string selectText;
        private readonly OleDbConnection connection;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            selectText = selectCommandText;
            connection = selectConnection;
        }

        public int Fill(DataSet dataSet)
        {
            using (SqliteCommand command = OleDbCommand.ToSqlite(selectText, new OleDbParameterCollection(), connection))
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(command))
            {
                return adapter.Fill(dataSet);
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>Jet's now(): local time, as the text that the dates are stored in.</summary>
    [SqliteFunction(Name = "now", Arguments = 0, FuncType = FunctionType.Scalar)]
    internal sealed class NowFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Jet's dateadd('n', N, date): date moved by N minutes.</summary>
    [SqliteFunction(Name = "dateadd", Arguments = 3, FuncType = FunctionType.Scalar)]
    internal sealed class DateAddFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            DateTime date = DateTime.Parse(Convert.ToString(args[2], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            return date.AddMinutes(Convert.ToDouble(args[1], CultureInfo.InvariantCulture)).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
