/*
 * Carries one progress value reported by a command to its Progress handlers; the value is fixed at
 * construction.
 */
using System;

namespace SetupGrid.ScriptCommands
{
    public class ProgressEventArgs : EventArgs
    {
        private int percent;

        public ProgressEventArgs(int percent)
        {
            this.percent = percent;
        }

        public int Percent
        {
            get
            {
                return percent;
            }
        }
    }
}
