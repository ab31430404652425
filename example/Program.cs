using System;
using System.Threading;
using System.Windows.Forms;
using SetupGrid;
using SetupGrid.ScriptCommands;

namespace SetupGridExample {
    /// <summary>
    /// A host of SetupGridUC: run it from the folder that holds SetupScripts.xml (sample/).
    /// </summary>
    static class Program {
        [STAThread]
        static void Main() {
            Form form = new Form();
            form.Text = "SetupGrid example";
            form.AutoSize = true;
            form.Controls.Add(new SetupGridUC());
            Application.Run(form);
        }

        // The Method step of sample/SetupScripts.xml.
        public static void Count(ProgressDelegate progress, HaltDelegate halt) {
            for (int percent = 25; percent <= 100 && !halt(); percent += 25) {
                Thread.Sleep(250);
                progress(percent);
            }
        }
    }
}
