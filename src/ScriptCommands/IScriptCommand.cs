/*
 * Defines setup step commands: the grid picks one per row by Kind, subscribes to Progress, then
 * calls Execute.
 */
using System;

namespace SetupGrid.ScriptCommands {
    public enum ScriptKind { None, Method, SQLScript, BatchFile }
    public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
    public interface IBaseCommand {
        event ProgressEventHandler Progress;
        ScriptKind Kind { get; }
        void Execute();
        SetupDS.tblSetupScriptsRow Script { get; }
    }
}
