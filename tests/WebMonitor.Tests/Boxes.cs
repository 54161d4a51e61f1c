using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using WebMonitor.Method;
using Xunit;
using Xunit.Abstractions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("WebMonitor.Tests.StartLast", "WebMonitor.Tests")]

namespace WebMonitor.Tests
{
    /// <summary>
    /// Runs the start's test last: under Mono the splash's error box, shown from a pool thread,
    /// leaves its message loop's synchronization context on that thread, where later requests of
    /// other tests would wait on a loop that no longer runs.
    /// </summary>
    public class StartLast : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            return testCollections.OrderBy(collection => collection.DisplayName.Contains(nameof(StartTests)));
        }
    }

    /// <summary>Test helpers: closing the message boxes that a job opens, and a fresh database.</summary>
    static class Boxes
    {
        /// <summary>Runs the job, closes each message box it opens, and returns the boxes' titles.</summary>
        public static List<string> Closing(Action job)
        {
            List<string> titles = new List<string>();
            HashSet<Form> closed = new HashSet<Form>();
            bool done = false;
            Thread closer = new Thread(() =>
            {
                while (!Volatile.Read(ref done))
                {
                    try
                    {
                        foreach (Form box in Application.OpenForms.Cast<Form>().ToArray())
                        {
                            if (box.GetType().Name == "MessageBoxForm" && box.Visible && closed.Add(box))
                            {
                                lock (titles) titles.Add(box.Text);
                                box.BeginInvoke(new Action(box.Close));
                            }
                        }
                    }
                    catch (InvalidOperationException) { }
                    Thread.Sleep(50);
                }
            });
            closer.Start();
            try { job(); }
            finally
            {
                Volatile.Write(ref done, true);
                closer.Join();
            }
            return titles;
        }

        /// <summary>Points both data layers at a new database made from the program's schema.</summary>
        public static void FreshDatabase()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "db", Guid.NewGuid() + ".mdb");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + file))
            {
                connection.Open();
                Execute(connection, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DATA", "configdada.sql")));
            }
            Access.Connstr = DataCenter.Conn.Connstr = "Provider=microsoft.jet.oledb.4.0;Data Source=" + file;
        }

        /// <summary>Runs SQL on the current database directly, for what no job of the program writes or
        /// reads, and returns each row's values joined by "|".</summary>
        public static List<string> Sql(string sql, params object[] values)
        {
            using (SqliteConnection connection = new SqliteConnection(Access.Connstr.Substring(Access.Connstr.IndexOf("Data Source="))))
            {
                connection.Open();
                return Execute(connection, sql, values);
            }
        }

        private static List<string> Execute(SqliteConnection connection, string sql, params object[] values)
        {
            List<string> rows = new List<string>();
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                }
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue)));
                    }
                }
            }
            return rows;
        }
    }
}
