/*
 * Runs a Method row by binding its Script text to a static method and calling it synchronously on
 * the caller's thread. Execute looks the type up in every loaded assembly and turns each progress
 * report into a Progress event. It also lets the method poll the control's HaltSetup flag at any
 * time.
 */
using System;
using System.Reflection;

namespace SetupGrid.ScriptCommands
{
    /// <summary>
    /// Calls the public static method that the row's Script names as Namespace.Type.Method, with
    /// a ProgressDelegate that reports its progress and a HaltDelegate that asks for a halt.
    /// </summary>
    public class MethodCommand : BaseCommand
    {
        public MethodCommand(SetupDS.tblSetupScriptsRow script, ISetupGridUC ctrl)
            : base(script, ctrl)
        {
        }

        public override void Execute()
        {
            string strMethod = Script.Script;
            // The text is split at the last dot, so "SetupGrid.Tests.Steps.Run" gives type
            // "SetupGrid.Tests.Steps" and method "Run"; with no dot, or a dot only at index 0, no
            // type is looked up and Execute throws.
            int nDot = strMethod.LastIndexOf('.');
            Action<ProgressDelegate, HaltDelegate> method = null;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = nDot > 0 ? assembly.GetType(strMethod.Substring(0, nDot)) : null;
                if (type != null && method == null)
                {
                    // Binds only a static method that fits Action<ProgressDelegate, HaltDelegate>,
                    // with case matched exactly; a miss yields null rather than throwing, so a
                    // later assembly with the same type name can still supply the method.
                    method = (Action<ProgressDelegate, HaltDelegate>)Delegate.CreateDelegate(typeof(Action<ProgressDelegate, HaltDelegate>), type, strMethod.Substring(nDot + 1), false, false);
                }
            }
            if (method == null)
            {
                throw (new Exception(Kind + ": " + strMethod + " method does not exist"));
            }
            method(delegate(int indicator) { OnProgress(this, new ProgressEventArgs(indicator)); },
                delegate() { return this.SetupGridUC.HaltSetup; });
        }

        public override ScriptKind Kind
        {
            get
            {
                return ScriptKind.Method;
            }
        }
    }
}
