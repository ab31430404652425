/*
 * Runs SQLScriptCommand against a local server process backed by a temporary SQLite file, then
 * checks the results by querying that file directly. StandIn is an xUnit class fixture, so one
 * server and one database serve every test of SQLScriptCommandTests. Each test therefore uses its
 * own table names. Scripts are written into the per-test folder set up by ControlTest and run
 * either directly or through StartSetup.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using SetupGrid.ScriptCommands;
using Xunit;

namespace SetupGrid.Tests {
    // The SQL Server stand-in of stubs/ on the port of the DBConnectionString in example/App.config
    // (the tests' config file too), over a fresh SQLite file.
    public class StandIn : IDisposable {
        /// <summary>
        /// A fresh GUID-named file in the temp folder for each fixture, deleted in Dispose.
        /// </summary>
        readonly string database = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
        readonly Process server;

        public StandIn() {
            // The test host has no entry assembly, so Mono's settings provider does not find this
            // assembly's config file: the setting is handed over from it here.
            ClientSettingsSection settings = (ClientSettingsSection)ConfigurationManager.GetSection("applicationSettings/SetupGrid.Properties.Settings");
            string connection = settings.Settings.Get("DBConnectionString").Value.ValueXml.InnerText;
            Properties.Settings.Default["DBConnectionString"] = connection;
            // DataSource must have the form "host,port": the part after the first comma is the
            // port the server is started on and then polled at, and without a comma this indexing
            // throws.
            string port = new SqlConnectionStringBuilder(connection).DataSource.Split(',')[1];
            server = Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}\" {1} \"{2}\"", Stub(), port, database)) { UseShellExecute = false });
            // Tries to connect every 100 ms; once tries reaches 100 the filter stops catching, and
            // the SocketException ends construction of the fixture.
            for (int tries = 0; ; tries++) {
                try {
                    new TcpClient("127.0.0.1", int.Parse(port)).Close();
                    return;
                } catch (SocketException) when (tries < 100) {
                    Thread.Sleep(100);
                }
            }
        }

        static string Stub([CallerFilePath] string tests = "") {
            // CallerFilePath supplies this source file's path at compile time, so the server
            // script is found relative to the tests folder in the source tree, not the build
            // output.
            return Path.Combine(Path.GetDirectoryName(tests), "..", "stubs", "sqlserver.py");
        }

        // The first value of what the SQLite file answers to sql.
        public string Query(string sql) {
            // sys.argv[1] is the database path and sys.argv[2] the query, each wrapped in double
            // quotes, so sql must not contain a double quote itself; a query with no rows prints
            // nothing to standard output, and the answer is then empty.
            ProcessStartInfo info = new ProcessStartInfo("python3", "-c \"import sqlite3, sys; print(sqlite3.connect(sys.argv[1]).execute(sys.argv[2]).fetchone()[0])\" \"" + database + "\" \"" + sql + "\"");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (Process p = Process.Start(info)) {
                // Output is read to the end before WaitForExit, so the child cannot stall on a
                // full pipe.
                string answer = p.StandardOutput.ReadToEnd().Trim();
                p.WaitForExit();
                return answer;
            }
        }

        public void Dispose() {
            // Waits for the server to exit before deleting the file it was working on.
            server.Kill();
            server.WaitForExit();
            File.Delete(database);
        }
    }

    public class SQLScriptCommandTests : ControlTest, IClassFixture<StandIn> {
        readonly StandIn db;

        public SQLScriptCommandTests(StandIn db) {
            this.db = db;
        }

        SQLScriptCommand Command(string script) {
            // script.sql lands in the test's own current folder, and the row is given only its
            // relative name.
            File.WriteAllText("script.sql", script);
            return new SQLScriptCommand(AddRow(ScriptKind.SQLScript, "script.sql"), control);
        }

        [Fact]
        public void BatchesBetweenGoLinesAreCommitted() {
            SQLScriptCommand command = Command("CREATE TABLE kept (n INT);\r\nGO\r\nINSERT INTO kept VALUES (1);\r\nGO\r\nINSERT INTO kept VALUES (2);\r\n");
            List<int> progress = new List<int>();
            command.Progress += delegate(object sender, ProgressEventArgs e) { progress.Add(e.Percent); };
            command.Execute();
            // Three GO-separated batches must produce exactly this sequence of reported values,
            // and both inserts must remain committed.
            Assert.Equal(new[] { 0, 0, 34, 68, 102, 136 }, progress);
            Assert.Equal("2", db.Query("SELECT COUNT(*) FROM kept"));
        }

        [Fact]
        public void GoOnTheLastLineWithoutALineBreakEndsTheLastBatch() {
            // The final GO has no line break after it and must still close its batch.
            Command("CREATE TABLE last (n INT);\r\nGO\r\nINSERT INTO last VALUES (1);\r\nGO").Execute();
            Assert.Equal("1", db.Query("SELECT COUNT(*) FROM last"));
        }

        [Fact]
        public void FailingBatchRollsBackTheWholeScript() {
            SQLScriptCommand command = Command("CREATE TABLE failed (n INT);\r\nGO\r\nINSERT INTO nowhere VALUES (1);\r\n");
            // The second batch fails, and the table created by the first batch must be gone as
            // well, because the whole script is one unit.
            Assert.Contains("no such table: nowhere", Assert.Throws<SqlException>(() => command.Execute()).Message);
            Assert.Equal("0", db.Query("SELECT COUNT(*) FROM sqlite_master WHERE name = 'failed'"));
        }

        [Fact]
        public void HaltKeepsNothing() {
            SQLScriptCommand command = Command("CREATE TABLE halted (n INT);\r\n");
            // The halt is requested before Execute, so the command must leave no table behind.
            control.StopSetup(true);
            command.Execute();
            Assert.Equal("0", db.Query("SELECT COUNT(*) FROM sqlite_master WHERE name = 'halted'"));
        }

        [Fact]
        public void StartSetupRunsSQLScriptRows() {
            File.WriteAllText("joined.sql", "CREATE TABLE joined (n INT);\r\nINSERT INTO joined VALUES (1);\r\n");
            SetupDS.tblSetupScriptsRow row = AddRow(ScriptKind.SQLScript, "joined.sql");
            RunSetup();
            // An empty RowError means the row completed without failure during the control's own
            // run, which also stores Progress as text.
            Assert.Equal("", row.RowError);
            Assert.Equal("202%", row.Progress);
            Assert.Equal("1", db.Query("SELECT COUNT(*) FROM joined"));
        }
    }
}
