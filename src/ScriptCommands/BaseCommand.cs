/*
 * Holds what every script command shares: the typed row it runs, the control that runs it, and
 * progress reporting. Subclasses implement Execute and Kind and call OnProgress, which forwards
 * each report to whatever Progress handlers are attached.
 */
namespace SetupGrid.ScriptCommands
{
    /// <summary>
    /// What every command shares: the row it runs, the control that runs it, and its progress.
    /// </summary>
    public abstract class BaseCommand : IBaseCommand
    {
        private SetupDS.tblSetupScriptsRow script;
        private ISetupGridUC ctrl;

        public event ProgressEventHandler Progress;

        protected BaseCommand(SetupDS.tblSetupScriptsRow script, ISetupGridUC ctrl)
        {
            this.script = script;
            this.ctrl = ctrl;
        }

        public abstract void Execute();

        public abstract ScriptKind Kind { get; }

        public SetupDS.tblSetupScriptsRow Script
        {
            get
            {
                return script;
            }
        }

        public ISetupGridUC SetupGridUC
        {
            get
            {
                return ctrl;
            }
        }

        /// <summary>
        /// Raises Progress only when a handler is attached, and passes the sender through unchanged
        /// so a subclass can name itself as the source.
        /// </summary>
        protected void OnProgress(object sender, ProgressEventArgs e)
        {
            if (Progress != null)
            {
                Progress(sender, e);
            }
        }
    }
}
