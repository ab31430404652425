/*
 * Drives SetupGridUC through its public members and the ISetupGridUC interface. It covers saving
 * rows to the current folder and loading them back, showing rows in the grid, and running Method,
 * BatchFile and SQLScript rows. ControlTest gives each test a new control and a fresh temp folder
 * as its current folder. It also provides RunSetup, which starts a run and pumps UI messages until
 * ProgressFinished is raised. Method rows name Steps.Run by its full name.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SetupGrid;
using SetupGrid.ScriptCommands;
using Xunit;

// Every test here works in its own current folder, which is one per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SetupGrid.Tests {
    public static class Steps {
        // A Method row's method: reports 50 and 100 unless a halt is asked for first.
        public static void Run(ProgressDelegate progress, HaltDelegate halt) {
            // With no halt it reports 50 and then 100; a halt seen before the first pass reports
            // nothing, which leaves the row's Progress null.
            for (int i = 50; i <= 100 && !halt(); i += 50) {
                progress(i);
            }
        }
    }

    // A control on its own current folder, as the host program gives it one.
    public class ControlTest : IDisposable {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own GUID-named folder.
        /// </summary>
        protected readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        readonly string oldFolder = Environment.CurrentDirectory;
        /// <summary>
        /// Field initializers run before the constructor body, so this control is created while the
        /// previous current folder is still current.
        /// </summary>
        protected readonly SetupGridUC control = new SetupGridUC();

        public ControlTest() {
            Directory.CreateDirectory(folder);
            Environment.CurrentDirectory = folder;
        }

        public void Dispose() {
            Environment.CurrentDirectory = oldFolder;
            Directory.Delete(folder, true);
        }

        protected SetupDS.tblSetupScriptsRow AddRow(ScriptKind kind, string script) {
            // Values are given in column order: Done, Title and Progress are null, Name is the
            // kind's name, then come Script and Kind; the cast holds because the table builds
            // typed rows.
            return (SetupDS.tblSetupScriptsRow)control.DataSet.tblSetupScripts.Rows.Add(null, kind.ToString(), null, null, script, kind);
        }

        // Runs the setup through the interface and waits for its end.
        protected void RunSetup() {
            ISetupGridUC ui = control;
            ManualResetEvent finished = new ManualResetEvent(false);
            int started = 0;
            bool inProgress = false;
            // Recording InProgress inside the handler proves the flag is already set by the time
            // ProgressStarted is raised.
            ui.ProgressStarted += delegate { started++; inProgress = ui.InProgress; };
            ui.ProgressFinished += delegate { finished.Set(); };
            ui.StartSetup();
            // The worker hands progress to the UI thread, so its messages are handled meanwhile.
            for (int waited = 0; !finished.WaitOne(10); waited += 10) {
                // Fails after about 30 seconds of 10 ms waits instead of hanging the test run.
                Assert.True(waited < 30000, "ProgressFinished was not raised");
                Application.DoEvents();
            }
            // Exactly one start, with InProgress cleared afterwards, shows that StartSetup ran
            // once and finished.
            Assert.Equal(1, started);
            Assert.True(inProgress);
            Assert.False(ui.InProgress);
        }
    }

    public class SetupGridUCTests : ControlTest {

        [Fact]
        public void LoadAndSaveRoundTripSetupScriptsXml() {
            ISetupGridUC ui = control;
            ui.Load();
            // The fresh folder holds no saved file, so Load leaves the table empty.
            Assert.Equal(0, ui.DataSet.tblSetupScripts.Count);
            AddRow(ScriptKind.SQLScript, "create.sql").Progress = "40%";
            AddRow(ScriptKind.Method, "SetupGrid.Tests.Steps.Run");
            ui.Save();

            // A second control in the same current folder must read back both rows, including
            // their Kind, Script and Progress.
            ISetupGridUC loaded = new SetupGridUC();
            loaded.Load();
            Assert.Equal(2, loaded.DataSet.tblSetupScripts.Count);
            SetupDS.tblSetupScriptsRow first = (SetupDS.tblSetupScriptsRow)loaded.DataSet.tblSetupScripts.Rows[0];
            Assert.Equal(ScriptKind.SQLScript, first.Kind);
            Assert.Equal("create.sql", first.Script);
            Assert.Equal("40%", first.Progress);
            Assert.Equal(ScriptKind.Method, ((SetupDS.tblSetupScriptsRow)loaded.DataSet.tblSetupScripts.Rows[1]).Kind);
        }

        [Fact]
        public void LoadShowsEveryRowInTheGrid() {
            AddRow(ScriptKind.None, "a");
            AddRow(ScriptKind.None, "b");
            AddRow(ScriptKind.None, "c");
            control.Save();
            // A second control shown in a form is expected to load the saved rows by itself once
            // its messages have been handled.
            using (Form form = new Form()) {
                SetupGridUC shown = new SetupGridUC();
                form.Controls.Add(shown);
                form.Show();
                Application.DoEvents();
                // The three rows and the row for a new one.
                Assert.Equal(4, shown.Controls.OfType<AsyncSetupGrid>().Single().Rows.Count);
            }
        }

        [Fact]
        public void StartSetupRunsMethodAndBatchFileRows() {
            File.WriteAllText("step.sh", "#!/bin/sh\necho ran > step.out\n");
            // The script must be executable; the row's absolute path points into the current
            // folder, where step.out is also written.
            Process.Start("chmod", "+x step.sh").WaitForExit();
            SetupDS.tblSetupScriptsRow method = AddRow(ScriptKind.Method, "SetupGrid.Tests.Steps.Run");
            SetupDS.tblSetupScriptsRow batch = AddRow(ScriptKind.BatchFile, Path.Combine(folder, "step.sh"));
            RunSetup();
            Assert.Equal("100%", method.Progress);
            Assert.Equal("100%", batch.Progress);
            Assert.Equal("ran", File.ReadAllText("step.out").Trim());
        }

        [Fact]
        public void ShownGridHasItsRowsChangedOnTheUIThread() {
            using (Form form = new Form()) {
                form.Controls.Add(control);
                form.Show();
                SetupDS.tblSetupScriptsRow method = AddRow(ScriptKind.Method, "SetupGrid.Tests.Steps.Run");
                SetupDS.tblSetupScriptsRow missing = AddRow(ScriptKind.SQLScript, "missing.sql");
                Thread ui = Thread.CurrentThread;
                bool elsewhere = false;
                // ListChanged fires on the grid's binding source for each row change, so any
                // change made off the UI thread sets elsewhere.
                BindingSource rows = (BindingSource)control.Controls.OfType<AsyncSetupGrid>().Single().DataSource;
                rows.ListChanged += delegate { elsewhere |= Thread.CurrentThread != ui; };
                RunSetup();
                Assert.False(elsewhere);
                Assert.Equal("100%", method.Progress);
                Assert.Contains("missing.sql file does not exist", missing.RowError);
            }
        }

        [Fact]
        public void StartSetupDuringARunStartsNoOther() {
            AddRow(ScriptKind.Method, "SetupGrid.Tests.Steps.Run");
            int started = 0;
            ManualResetEvent finished = new ManualResetEvent(false);
            // Asked again as the run starts; the wait gives a second run the time to begin.
            control.ProgressStarted += delegate {
                // Interlocked is used because the handler may run on a thread other than the
                // test's; only the first call asks for a second run.
                if (Interlocked.Increment(ref started) == 1) {
                    control.StartSetup();
                    Thread.Sleep(300);
                }
            };
            control.ProgressFinished += delegate { finished.Set(); };
            control.StartSetup();
            // Unlike RunSetup, this waits on the event without pumping messages.
            Assert.True(finished.WaitOne(30000), "ProgressFinished was not raised");
            Assert.Equal(1, started);
        }

        [Fact]
        public void DeletedRowIsNotRun() {
            AddRow(ScriptKind.SQLScript, "deleted.sql");
            SetupDS.tblSetupScriptsRow method = AddRow(ScriptKind.Method, "SetupGrid.Tests.Steps.Run");
            // Accepting changes first makes Delete mark the row Deleted instead of removing it, so
            // the run must skip a row that is still present in Rows.
            control.DataSet.AcceptChanges();
            control.DataSet.tblSetupScripts.Rows[0].Delete();
            RunSetup();
            Assert.Equal("100%", method.Progress);
        }

        [Fact]
        public void MethodSeesHaltAfterStopSetup() {
            SetupDS.tblSetupScriptsRow method = AddRow(ScriptKind.Method, "SetupGrid.Tests.Steps.Run");
            // The halt is requested before the run starts, so Steps.Run reports nothing.
            control.StopSetup(true);
            RunSetup();
            Assert.True(method.IsNull("Progress"));
        }

        [Fact]
        public void FailingRowKeepsItsErrorAndEndsTheRun() {
            SetupDS.tblSetupScriptsRow missing = AddRow(ScriptKind.SQLScript, "missing.sql");
            SetupDS.tblSetupScriptsRow method = AddRow(ScriptKind.Method, "SetupGrid.Tests.Steps.Run");
            RunSetup();
            Assert.Contains("missing.sql file does not exist", missing.RowError);
            // The failing first row ends the run, so the Method row after it never reports any
            // progress.
            Assert.True(method.IsNull("Progress"));
        }

        [Fact]
        public void UnknownMethodIsNamedInRowError() {
            SetupDS.tblSetupScriptsRow method = AddRow(ScriptKind.Method, "SetupGrid.Tests.Steps.Missing");
            RunSetup();
            // MethodCommand builds this text from Kind, a colon, the Script and the fixed suffix.
            Assert.Equal("Method: SetupGrid.Tests.Steps.Missing method does not exist", method.RowError);
        }
    }
}
