using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using SetupGrid.ScriptCommands;

namespace SetupGrid {
    public partial class SetupGridUC : UserControl, ISetupGridUC {
        /// <summary>
        /// Relative path, so it resolves against the process's current working directory; load and
        /// save share this file.
        /// </summary>
        const string SetupScriptsXml = "SetupScripts.xml";
        delegate void MethodDelegate();

        public SetupGridUC() {
            InitializeComponent();
        }

        public event EventHandler ProgressStarted;
        public event EventHandler ProgressFinished;

        public SetupDS DataSet {
            get { return setupDS; }
        }

        public bool HaltSetup { get; private set; }

        public bool InProgress { get; private set; }

        // UserControl already has a Load event, so the interface's Load is explicit.
        void ISetupGridUC.Load() {
            SetupGridUC_Load(this, EventArgs.Empty);
        }

        public void Save() {
            btnSave_Click(this, EventArgs.Empty);
        }

        public void StartSetup() {
            btnStartSetup_Click(this, EventArgs.Empty);
        }

        public void StopSetup(bool stop) {
            HaltSetup = stop;
        }


        private void btnSave_Click(object sender, EventArgs e) {
            setupDS.WriteXml(SetupScriptsXml);
        }

        private void SetupGridUC_Load(object sender, EventArgs e) {
            // With no file yet, the grid simply starts empty.
            if (File.Exists(SetupScriptsXml)) {
                // Bound while the rows arrive, the grid (under Mono) takes the first for a row the
                // user adds and shows one row fewer; it is bound again once they are all read.
                asyncSetupGrid.DataSource = null;
                setupDS.ReadXml(SetupScriptsXml);
                asyncSetupGrid.DataSource = tblSetupScriptsBindingSource;
            }
        }

        MethodDelegate methodDelegate;
        IAsyncResult asyncResult;
        private void btnStartSetup_Click(object sender, EventArgs e) {
            // Setup only starts when at least one row exists, and not again while it runs.
            if (!InProgress && setupDS.tblSetupScripts != null && setupDS.tblSetupScripts.Count > 0) {
                InProgress = true;
                methodDelegate = new MethodDelegate(ExecuteScript);
                // Runs ExecuteScript on a thread-pool thread, so the button handler returns at
                // once; EndInvoke is called when it has finished.
                asyncResult = methodDelegate.BeginInvoke(new AsyncCallback(methodDelegate.EndInvoke), null);
            }
        }

        void command_Progress(object sender, ProgressEventArgs e) {
            // Progress arrives on the worker thread, so it is handed to the UI thread, where the
            // bound row may change and the grid is repainted; Invoke waits until it finishes.
            if (asyncSetupGrid.InvokeRequired) {
                this.Invoke(new ProgressEventHandler(command_Progress), sender, e);
                return;
            }
            // Stored as text, e.g. a Percent of 40 becomes "40%".
            ((IBaseCommand)sender).Script.Progress = e.Percent.ToString() + "%";
            this.Refresh();
        }

        void ExecuteScript() {
            IBaseCommand command;
            if (ProgressStarted != null) ProgressStarted(this, EventArgs.Empty);
            foreach (SetupDS.tblSetupScriptsRow script in setupDS.tblSetupScripts.Rows) {
                // A row deleted in the grid stays in Rows until the changes are accepted.
                if (script.RowState == DataRowState.Deleted) continue;
                // A row that fails keeps the message as its RowError and ends the run there.
                try {
                    command = null;
                    switch (script.Kind) {
                        case ScriptKind.Method:
                            command = new MethodCommand(script, this);
                            break;
                        case ScriptKind.None:
                            break;
                        case ScriptKind.SQLScript:
                            command = new SQLScriptCommand(script, this);
                            break;
                        case ScriptKind.BatchFile:
                            command = new BatchFileCommand(script, this);
                            break;
                        default:
                            break;
                    }
                    if (command != null) {
                        command.Progress += new ProgressEventHandler(command_Progress);
                        command.Execute();
                    }
                } catch (Exception ex) {
                    // The bound row changes on the UI thread, as progress does.
                    MethodInvoker setError = delegate { script.RowError = ex.Message; };
                    if (asyncSetupGrid.InvokeRequired) this.Invoke(setError); else setError();
                    break;
                }
            }
            InProgress = false;
            if (ProgressFinished != null) ProgressFinished(this, EventArgs.Empty);
        }
    }
}
