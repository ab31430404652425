/*
 * Loads the SQL file named by the script row, splits it into batches at GO separators and runs
 * each batch against the database in the DBConnectionString setting. Execute always asks for a
 * transaction, so the batches commit together, and a SqlException rolls them back before it is
 * rethrown. Before each batch, progress is raised and the owning control's HaltSetup flag is
 * checked, which can stop the run early.
 */
using System;
using System.IO;
using System.Reflection;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;

namespace SetupGrid.ScriptCommands
{
    public class SQLScriptCommand : BaseCommand
    {
        public SQLScriptCommand(SetupDS.tblSetupScriptsRow script, ISetupGridUC ctrl)
            : base(script, ctrl)
        {
        }

        public override void Execute()
        {
            OnProgress(this, new ProgressEventArgs(0));
            if (File.Exists(Script.Script))
            {

                TextReader tr = new StreamReader(Script.Script);
                // ExecuteCommand's result is discarded, so a halt ends Execute quietly, with no
                // exception and no commit.
                try
                {
                    //Execute script files
                    ExecuteCommand(tr.ReadToEnd(), true);
                }
                finally
                {
                    tr.Close();
                }
            }
            else
            {
                string strAppPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
                throw (new Exception(Kind + ": " + Script.Script + " file does not exist in: " + strAppPath));
            }
        }

        public override ScriptKind Kind
        {
            get
            {
                return ScriptKind.SQLScript;
            }
        }

        private bool ExecuteCommand(string script, bool bTran)
        {
            bool bSuccess = true;
            OnProgress(this, new ProgressEventArgs(0));
            SqlConnection objConnection = new SqlConnection();
            try
            {
                objConnection.ConnectionString = Properties.Settings.Default.DBConnectionString;
                objConnection.Open();
                // Only these exact spellings split the script, and most need a line break right
                // after them; one is added after "GO" or "Go" on the last line.
                if (script.EndsWith("\r\nGO") || script.EndsWith("\r\nGo")) script += "\r\n";
                // Separators match anywhere in the text, not only on a line of their own. Example:
                // "SELECT 1\r\nGO\r\nSELECT 2\r\nGO" gains a trailing break and splits into two
                // batches, and the empty tail is dropped.
                string[] separator = { "GO\r\n", "Go\r\n", "GO \r\n", "Go \r\n", "go\r\n", "\r\ngo", "Go \r\n" };
                string[] arrSQL = script.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                //Update progress bar
                int nCount = arrSQL.Length;
                // Each batch adds 100 / count + 1 on top of one initial step. With 3 batches that
                // is 34, and the reports run 34, 68, 102, 136, so the total passes 100. With no
                // batches there is a single 100.
                int nPerc = nCount > 0 ? 100 / nCount + 1 : 100;
                int nOverAllPerc = 0;
                OnProgress(this, new ProgressEventArgs(nOverAllPerc += nPerc));
                SqlCommand CodeCommand = new SqlCommand();
                CodeCommand.Connection = objConnection;
                CodeCommand.CommandTimeout = 0;
                CodeCommand.CommandType = CommandType.Text;
                if (bTran)
                {
                    // The command must carry the transaction, because SqlClient will not run a
                    // command on a connection with a pending transaction unless the command is
                    // enlisted in it.
                    SqlTransaction objTran = objConnection.BeginTransaction();
                    CodeCommand.Transaction = objTran;
                    try
                    {
                        foreach (string strSQL in arrSQL)
                        {
                            // Returning here skips Commit. The connection is still disposed in the
                            // finally block.
                            if (this.SetupGridUC.HaltSetup) return false;
                            OnProgress(this, new ProgressEventArgs(nOverAllPerc += nPerc));
                            // Whitespace-only pieces survive RemoveEmptyEntries, so they are
                            // skipped here but still count toward progress.
                            if (strSQL.Trim() == string.Empty)
                            {
                                continue;
                            }
                            CodeCommand.CommandText = strSQL;
                            CodeCommand.ExecuteNonQuery();
                        }
                        objTran.Commit();
                    }
                    catch (SqlException Ex)
                    {
                        // Only a SqlException triggers the rollback. Other exception types leave
                        // through the finally block without it.
                        objTran.Rollback();
                        throw Ex;
                    }
                }
                else
                {
                    // Without a transaction, each batch is committed as it runs, so batches before
                    // a failing one stay applied.
                    foreach (string strSQL in arrSQL)
                    {
                        OnProgress(this, new ProgressEventArgs(nOverAllPerc += nPerc));
                        try
                        {
                            if (this.SetupGridUC.HaltSetup) return false;
                            if (strSQL.Trim() == string.Empty)
                            {
                                continue;
                            }
                            CodeCommand.CommandText = strSQL;
                            CodeCommand.ExecuteNonQuery();
                        }
                        catch (SqlException Ex)
                        {
                            bSuccess = false;
                            throw Ex;
                        }
                    }
                }
                if (objConnection.State == ConnectionState.Open) objConnection.Close();
            }
            finally
            {
                if (objConnection != null) objConnection.Dispose();
            }
            // Returns true unless HaltSetup stopped the run. Failures leave by exception instead.
            return bSuccess;
        }
    }
}
