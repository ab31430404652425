/*
 * Runs the file named by the script row as an external process and blocks until it exits. Progress
 * goes through the base class in fixed steps of 25, 50 and 100.
 */
using System.Diagnostics;

namespace SetupGrid.ScriptCommands
{
    public class BatchFileCommand : BaseCommand
    {
        public BatchFileCommand(SetupDS.tblSetupScriptsRow script, ISetupGridUC ctrl)
            : base(script, ctrl)
        {
        }

        public override void Execute()
        {
            OnProgress(this, new ProgressEventArgs(25));
            Process p = new Process();
            p.EnableRaisingEvents = false;
            p.StartInfo.FileName = Script.Script;
            OnProgress(this, new ProgressEventArgs(50));
            p.Start();
            // The calling thread waits here until the process ends. The exit code is not read, so
            // the 100 step follows any outcome.
            p.WaitForExit();
            p.Close();
            OnProgress(this, new ProgressEventArgs(100));
        }

        public override ScriptKind Kind
        {
            get
            {
                return ScriptKind.BatchFile;
            }
        }
    }
}
