using System;
using System.Windows.Forms;
using System.IO;
using SetupGrid.ScriptCommands;

namespace SetupGrid {
    public partial class SetupGridUC : UserControl {
        /// <summary>
        /// Relative path, so it resolves against the process's current working directory; load and
        /// save share this file.
        /// </summary>
        const string SetupScriptsXml = "SetupScripts.xml";
        delegate void MethodDelegate();
        delegate void RefreshDelegate();

        public SetupGridUC() {
            InitializeComponent();
        }


        private void btnSave_Click(object sender, EventArgs e) {
            setupDS.WriteXml(SetupScriptsXml);
        }

        private void SetupGridUC_Load(object sender, EventArgs e) {
            // With no file yet, the grid simply starts empty.
            if (File.Exists(SetupScriptsXml)) {
                setupDS.ReadXml(SetupScriptsXml);
            }
        }

        MethodDelegate methodDelegate;
        IAsyncResult asyncResult;
        private void btnStartSetup_Click(object sender, EventArgs e) {
            // Setup only starts when at least one row exists.
            if (setupDS.tblSetupScripts != null && setupDS.tblSetupScripts.Count > 0) {
                methodDelegate = new MethodDelegate(ExecuteScript);
                // Runs ExecuteScript on a thread-pool thread, so the button handler returns at
                // once.
                asyncResult = methodDelegate.BeginInvoke(null, null);
            }
        }

        void command_Progress(object sender, ProgressEventArgs e) {
            IBaseCommand c = (IBaseCommand)sender;
            SetupDS.tblSetupScriptsRow script = c.Script;
            // Stored as text, e.g. a Percent of 40 becomes "40%".
            script.Progress = e.Percent.ToString() + "%";

            // Progress arrives on the worker thread, so the repaint is sent to the UI thread;
            // Invoke waits until it finishes.
            if (asyncSetupGrid.InvokeRequired) {
                RefreshDelegate rd = new RefreshDelegate(this.Refresh);
                this.Invoke(rd);
            }
        }

        void ExecuteScript() {
            IBaseCommand command;
            foreach (SetupDS.tblSetupScriptsRow script in setupDS.tblSetupScripts.Rows) {
                // Only Method rows do any work; every other kind is skipped.
                switch (script.Kind) {
                    case ScriptKind.Method:
                        command = new MethodCommand(script);
                        command.Progress += new ProgressEventHandler(command_Progress);
                        command.Execute();
                        break;
                    case ScriptKind.None:                        
                        break;
                    case ScriptKind.SQLScript:
                        break;
                    case ScriptKind.BatchFile:
                        break;
                    default:
                        break;
                }
            }
            methodDelegate.EndInvoke(asyncResult);
        }
    }
}
