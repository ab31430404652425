/*
 * Defines the typed DataSet the control works on: one tblSetupScripts table whose rows are built
 * as tblSetupScriptsRow. Because of that, Rows[i] and the results of Rows.Add can be cast to it.
 * The row properties read and write the Script, Progress and Kind columns by name.
 */
using System;
using System.Data;
using SetupGrid.ScriptCommands;

namespace SetupGrid {
    /// <summary>
    /// Typed DataSet of the grid; its one table is what SetupScripts.xml holds.
    /// </summary>
    public class SetupDS : DataSet {
        private tblSetupScriptsDataTable tabletblSetupScripts;

        public SetupDS() {
            this.DataSetName = "SetupDS";
            this.tabletblSetupScripts = new tblSetupScriptsDataTable();
            this.Tables.Add(this.tabletblSetupScripts);
        }

        public tblSetupScriptsDataTable tblSetupScripts {
            get {
                return this.tabletblSetupScripts;
            }
        }

        public class tblSetupScriptsDataTable : DataTable {
            public tblSetupScriptsDataTable() : base("tblSetupScripts") {
                // Rows.Add(values) fills the columns by position in this order (Done, Name, Title,
                // Progress, Script, Kind), which AddRow in the tests relies on.
                this.Columns.Add("Done", typeof(bool));
                this.Columns.Add("Name", typeof(string));
                this.Columns.Add("Title", typeof(string));
                this.Columns.Add("Progress", typeof(string));
                this.Columns.Add("Script", typeof(string));
                this.Columns.Add("Kind", typeof(ScriptKind));
            }

            /// <summary>
            /// Counts every entry in Rows, including rows marked Deleted whose changes have not yet
            /// been accepted.
            /// </summary>
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            protected override Type GetRowType() {
                return typeof(tblSetupScriptsRow);
            }

            /// <summary>
            /// Together with GetRowType this makes the table create tblSetupScriptsRow; without it,
            /// casting its rows to that type would fail.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new tblSetupScriptsRow(builder);
            }
        }

        public class tblSetupScriptsRow : DataRow {
            internal tblSetupScriptsRow(DataRowBuilder rb) : base(rb) {
            }

            public string Script {
                get {
                    // Casting a DBNull field throws InvalidCastException, so for a value that may
                    // never have been set, check IsNull first, as the tests do for Progress.
                    return (string)this["Script"];
                }
                set {
                    this["Script"] = value;
                }
            }

            public string Progress {
                get {
                    return (string)this["Progress"];
                }
                set {
                    this["Progress"] = value;
                }
            }

            public ScriptKind Kind {
                get {
                    return (ScriptKind)this["Kind"];
                }
                set {
                    this["Kind"] = value;
                }
            }
        }
    }
}
