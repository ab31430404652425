namespace SetupGrid {
    partial class SetupGridUC {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnStartSetup = new System.Windows.Forms.Button();
            this.tblSetupScriptsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.setupDS = new SetupGrid.SetupDS();
            this.asyncSetupGrid = new SetupGrid.AsyncSetupGrid();
            this.doneDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.titleDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.progressDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.scriptDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.kindDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.tblSetupScriptsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.setupDS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.asyncSetupGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(387, 365);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnStartSetup
            // 
            this.btnStartSetup.Location = new System.Drawing.Point(111, 365);
            this.btnStartSetup.Name = "btnStartSetup";
            this.btnStartSetup.Size = new System.Drawing.Size(75, 23);
            this.btnStartSetup.TabIndex = 2;
            this.btnStartSetup.Text = "Setup";
            this.btnStartSetup.UseVisualStyleBackColor = true;
            this.btnStartSetup.Click += new System.EventHandler(this.btnStartSetup_Click);
            // 
            // tblSetupScriptsBindingSource
            // 
            this.tblSetupScriptsBindingSource.DataMember = "tblSetupScripts";
            this.tblSetupScriptsBindingSource.DataSource = this.setupDS;
            // 
            // setupDS
            // 
            this.setupDS.DataSetName = "SetupDS";
            this.setupDS.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // asyncSetupGrid
            // 
            this.asyncSetupGrid.AutoGenerateColumns = false;
            this.asyncSetupGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.asyncSetupGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.doneDataGridViewCheckBoxColumn,
            this.nameDataGridViewTextBoxColumn,
            this.titleDataGridViewTextBoxColumn,
            this.progressDataGridViewTextBoxColumn,
            this.scriptDataGridViewTextBoxColumn,
            this.kindDataGridViewTextBoxColumn});
            this.asyncSetupGrid.DataSource = this.tblSetupScriptsBindingSource;
            this.asyncSetupGrid.Location = new System.Drawing.Point(3, 3);
            this.asyncSetupGrid.Name = "asyncSetupGrid";
            this.asyncSetupGrid.Size = new System.Drawing.Size(661, 259);
            this.asyncSetupGrid.TabIndex = 0;
            // 
            // doneDataGridViewCheckBoxColumn
            // 
            this.doneDataGridViewCheckBoxColumn.DataPropertyName = "Done";
            this.doneDataGridViewCheckBoxColumn.HeaderText = "Done";
            this.doneDataGridViewCheckBoxColumn.Name = "doneDataGridViewCheckBoxColumn";
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            this.nameDataGridViewTextBoxColumn.HeaderText = "Name";
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            // 
            // titleDataGridViewTextBoxColumn
            // 
            this.titleDataGridViewTextBoxColumn.DataPropertyName = "Title";
            this.titleDataGridViewTextBoxColumn.HeaderText = "Title";
            this.titleDataGridViewTextBoxColumn.Name = "titleDataGridViewTextBoxColumn";
            // 
            // progressDataGridViewTextBoxColumn
            // 
            this.progressDataGridViewTextBoxColumn.DataPropertyName = "Progress";
            this.progressDataGridViewTextBoxColumn.HeaderText = "Progress";
            this.progressDataGridViewTextBoxColumn.Name = "progressDataGridViewTextBoxColumn";
            // 
            // scriptDataGridViewTextBoxColumn
            // 
            this.scriptDataGridViewTextBoxColumn.DataPropertyName = "Script";
            this.scriptDataGridViewTextBoxColumn.HeaderText = "Script";
            this.scriptDataGridViewTextBoxColumn.Name = "scriptDataGridViewTextBoxColumn";
            // 
            // kindDataGridViewTextBoxColumn
            // 
            this.kindDataGridViewTextBoxColumn.DataPropertyName = "Kind";
            this.kindDataGridViewTextBoxColumn.HeaderText = "Kind";
            this.kindDataGridViewTextBoxColumn.Name = "kindDataGridViewTextBoxColumn";
            // 
            // SetupGridUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnStartSetup);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.asyncSetupGrid);
            this.Name = "SetupGridUC";
            this.Size = new System.Drawing.Size(666, 462);
            this.Load += new System.EventHandler(this.SetupGridUC_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tblSetupScriptsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.setupDS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.asyncSetupGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private AsyncSetupGrid asyncSetupGrid;
        private System.Windows.Forms.BindingSource tblSetupScriptsBindingSource;
        private SetupDS setupDS;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnStartSetup;
        private System.Windows.Forms.DataGridViewCheckBoxColumn doneDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn titleDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn progressDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn scriptDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn kindDataGridViewTextBoxColumn;
    }
}
