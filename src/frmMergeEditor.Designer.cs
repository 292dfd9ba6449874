namespace EZContactBook
{
    partial class frmMergeEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMergeEditor));
            this.lbColumnNames = new System.Windows.Forms.ListBox();
            this.lbDatabaseValues = new System.Windows.Forms.ListBox();
            this.lbImportValues = new System.Windows.Forms.ListBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lbDatabaseNotes = new System.Windows.Forms.ListBox();
            this.lbImportNotes = new System.Windows.Forms.ListBox();
            this.pnlSubTitle = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.gbBottom = new System.Windows.Forms.GroupBox();
            this.lblRevertEdit = new System.Windows.Forms.LinkLabel();
            this.lblUpdateAllRecords = new System.Windows.Forms.LinkLabel();
            this.lblUpdateCurrent = new System.Windows.Forms.LinkLabel();
            this.lblSaveChanges = new System.Windows.Forms.LinkLabel();
            this.lblSkipRecord = new System.Windows.Forms.LinkLabel();
            this.lblCancelImport = new System.Windows.Forms.LinkLabel();
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.lblDBRecord = new System.Windows.Forms.Label();
            this.lblImportRecord = new System.Windows.Forms.Label();
            this.pnlSubTitle.SuspendLayout();
            this.panel3.SuspendLayout();
            this.gbBottom.SuspendLayout();
            this.pnlTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbColumnNames
            // 
            this.lbColumnNames.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbColumnNames.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbColumnNames.FormattingEnabled = true;
            this.lbColumnNames.ItemHeight = 15;
            this.lbColumnNames.Items.AddRange(new object[] {
            "Phone No",
            "Cell",
            "Email",
            "Add.Email",
            "Web Page",
            "Address 1",
            "Address 2",
            "City",
            "State/Province",
            "ZIP/Postal Code",
            "Country",
            "Title",
            "Company",
            "Department",
            "Bus. Phone 1",
            "Ext.",
            "Bus. Phone 2",
            "Bus. Cell",
            "Fax",
            "Bus. Email",
            "Company Web Page",
            "Company Address 1",
            "Company Address 2",
            "Company City",
            "Company State/Province",
            "Company ZIP/Postal Code",
            "Company Country",
            "Birthday",
            "Last Modified"});
            this.lbColumnNames.Location = new System.Drawing.Point(0, 49);
            this.lbColumnNames.Name = "lbColumnNames";
            this.lbColumnNames.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.lbColumnNames.Size = new System.Drawing.Size(157, 469);
            this.lbColumnNames.TabIndex = 1;
            this.lbColumnNames.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbColumnNames_DrawItem);
            // 
            // lbDatabaseValues
            // 
            this.lbDatabaseValues.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbDatabaseValues.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbDatabaseValues.FormattingEnabled = true;
            this.lbDatabaseValues.HorizontalScrollbar = true;
            this.lbDatabaseValues.ItemHeight = 15;
            this.lbDatabaseValues.Location = new System.Drawing.Point(159, 49);
            this.lbDatabaseValues.Name = "lbDatabaseValues";
            this.lbDatabaseValues.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.lbDatabaseValues.Size = new System.Drawing.Size(157, 469);
            this.lbDatabaseValues.TabIndex = 3;
            this.lbDatabaseValues.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbDatabaseValues_DrawItem);
            this.lbDatabaseValues.SizeChanged += new System.EventHandler(this.lbDatabaseValues_SizeChanged);
            // 
            // lbImportValues
            // 
            this.lbImportValues.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbImportValues.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbImportValues.FormattingEnabled = true;
            this.lbImportValues.HorizontalScrollbar = true;
            this.lbImportValues.ItemHeight = 15;
            this.lbImportValues.Location = new System.Drawing.Point(361, 49);
            this.lbImportValues.Name = "lbImportValues";
            this.lbImportValues.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.lbImportValues.Size = new System.Drawing.Size(157, 469);
            this.lbImportValues.TabIndex = 6;
            this.lbImportValues.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lbImportValues_MouseDoubleClick);
            this.lbImportValues.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbImportValues_DrawItem);
            this.lbImportValues.SizeChanged += new System.EventHandler(this.lbImportValues_SizeChanged);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.White;
            this.imageList1.Images.SetKeyName(0, "arrow_left.bmp");
            this.imageList1.Images.SetKeyName(1, "cross.bmp");
            this.imageList1.Images.SetKeyName(2, "resultset_next.bmp");
            this.imageList1.Images.SetKeyName(3, "disk.bmp");
            this.imageList1.Images.SetKeyName(4, "disk_multiple.bmp");
            this.imageList1.Images.SetKeyName(5, "arrow_rotate_anticlockwise.bmp");
            // 
            // lbDatabaseNotes
            // 
            this.lbDatabaseNotes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbDatabaseNotes.FormattingEnabled = true;
            this.lbDatabaseNotes.HorizontalScrollbar = true;
            this.lbDatabaseNotes.Location = new System.Drawing.Point(159, 521);
            this.lbDatabaseNotes.Name = "lbDatabaseNotes";
            this.lbDatabaseNotes.Size = new System.Drawing.Size(157, 108);
            this.lbDatabaseNotes.TabIndex = 17;
            this.lbDatabaseNotes.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbDatabaseNotes_DrawItem);
            this.lbDatabaseNotes.SizeChanged += new System.EventHandler(this.lbDatabaseNotes_SizeChanged);
            // 
            // lbImportNotes
            // 
            this.lbImportNotes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbImportNotes.FormattingEnabled = true;
            this.lbImportNotes.HorizontalScrollbar = true;
            this.lbImportNotes.Location = new System.Drawing.Point(360, 521);
            this.lbImportNotes.Name = "lbImportNotes";
            this.lbImportNotes.Size = new System.Drawing.Size(158, 108);
            this.lbImportNotes.TabIndex = 18;
            this.lbImportNotes.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lbImportNotes_MouseDoubleClick);
            this.lbImportNotes.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbImportNotes_DrawItem);
            this.lbImportNotes.SizeChanged += new System.EventHandler(this.lbImportNotes_SizeChanged);
            // 
            // pnlSubTitle
            // 
            this.pnlSubTitle.Controls.Add(this.lblTitle);
            this.pnlSubTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSubTitle.ForeColor = System.Drawing.Color.Blue;
            this.pnlSubTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlSubTitle.Name = "pnlSubTitle";
            this.pnlSubTitle.Size = new System.Drawing.Size(520, 27);
            this.pnlSubTitle.TabIndex = 20;
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblTitle.ForeColor = System.Drawing.Color.Blue;
            this.lblTitle.Location = new System.Drawing.Point(3, 4);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(515, 20);
            this.lblTitle.TabIndex = 9;
            this.lblTitle.Text = "Contact found with differences";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.label4);
            this.panel3.ForeColor = System.Drawing.Color.Blue;
            this.panel3.Location = new System.Drawing.Point(0, 521);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(157, 108);
            this.panel3.TabIndex = 21;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label5.Location = new System.Drawing.Point(12, 16);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(130, 80);
            this.label5.TabIndex = 21;
            this.label5.Text = "To update database field from the import, click \"arrow\" button between grids, or" +
                " double click the item marked in red";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label4.Location = new System.Drawing.Point(110, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(40, 13);
            this.label4.TabIndex = 20;
            this.label4.Text = "Notes";
            // 
            // gbBottom
            // 
            this.gbBottom.Controls.Add(this.lblRevertEdit);
            this.gbBottom.Controls.Add(this.lblUpdateAllRecords);
            this.gbBottom.Controls.Add(this.lblUpdateCurrent);
            this.gbBottom.Controls.Add(this.lblSaveChanges);
            this.gbBottom.Controls.Add(this.lblSkipRecord);
            this.gbBottom.Controls.Add(this.lblCancelImport);
            this.gbBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gbBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gbBottom.ForeColor = System.Drawing.Color.Blue;
            this.gbBottom.Location = new System.Drawing.Point(0, 635);
            this.gbBottom.Name = "gbBottom";
            this.gbBottom.Size = new System.Drawing.Size(520, 146);
            this.gbBottom.TabIndex = 22;
            this.gbBottom.TabStop = false;
            this.gbBottom.Text = " I want to : ";
            // 
            // lblRevertEdit
            // 
            this.lblRevertEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblRevertEdit.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblRevertEdit.ImageIndex = 5;
            this.lblRevertEdit.ImageList = this.imageList1;
            this.lblRevertEdit.Location = new System.Drawing.Point(394, 19);
            this.lblRevertEdit.Name = "lblRevertEdit";
            this.lblRevertEdit.Size = new System.Drawing.Size(101, 19);
            this.lblRevertEdit.TabIndex = 16;
            this.lblRevertEdit.TabStop = true;
            this.lblRevertEdit.Text = "Revert edit";
            this.lblRevertEdit.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblRevertEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblRevertEdit_LinkClicked);
            // 
            // lblUpdateAllRecords
            // 
            this.lblUpdateAllRecords.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblUpdateAllRecords.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblUpdateAllRecords.ImageIndex = 4;
            this.lblUpdateAllRecords.ImageList = this.imageList1;
            this.lblUpdateAllRecords.Location = new System.Drawing.Point(12, 94);
            this.lblUpdateAllRecords.Name = "lblUpdateAllRecords";
            this.lblUpdateAllRecords.Size = new System.Drawing.Size(344, 19);
            this.lblUpdateAllRecords.TabIndex = 15;
            this.lblUpdateAllRecords.TabStop = true;
            this.lblUpdateAllRecords.Text = "Update this contact from Import, and ALL other records";
            this.lblUpdateAllRecords.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblUpdateAllRecords.Click += new System.EventHandler(this.btnUpdateAll_Click);
            // 
            // lblUpdateCurrent
            // 
            this.lblUpdateCurrent.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblUpdateCurrent.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblUpdateCurrent.ImageIndex = 3;
            this.lblUpdateCurrent.ImageList = this.imageList1;
            this.lblUpdateCurrent.Location = new System.Drawing.Point(12, 70);
            this.lblUpdateCurrent.Name = "lblUpdateCurrent";
            this.lblUpdateCurrent.Size = new System.Drawing.Size(308, 19);
            this.lblUpdateCurrent.TabIndex = 14;
            this.lblUpdateCurrent.TabStop = true;
            this.lblUpdateCurrent.Text = "Update ALL data for this contact from the Import";
            this.lblUpdateCurrent.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblUpdateCurrent.Click += new System.EventHandler(this.lblUpdateCurrent_Click);
            // 
            // lblSaveChanges
            // 
            this.lblSaveChanges.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblSaveChanges.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblSaveChanges.ImageIndex = 3;
            this.lblSaveChanges.ImageList = this.imageList1;
            this.lblSaveChanges.Location = new System.Drawing.Point(12, 46);
            this.lblSaveChanges.Name = "lblSaveChanges";
            this.lblSaveChanges.Size = new System.Drawing.Size(272, 19);
            this.lblSaveChanges.TabIndex = 13;
            this.lblSaveChanges.TabStop = true;
            this.lblSaveChanges.Text = "Update ONLY the data that I have chosen";
            this.lblSaveChanges.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblSaveChanges.Click += new System.EventHandler(this.btnUpdateRecord_Click);
            // 
            // lblSkipRecord
            // 
            this.lblSkipRecord.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblSkipRecord.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblSkipRecord.ImageIndex = 2;
            this.lblSkipRecord.ImageList = this.imageList1;
            this.lblSkipRecord.Location = new System.Drawing.Point(12, 22);
            this.lblSkipRecord.Name = "lblSkipRecord";
            this.lblSkipRecord.Size = new System.Drawing.Size(219, 19);
            this.lblSkipRecord.TabIndex = 12;
            this.lblSkipRecord.TabStop = true;
            this.lblSkipRecord.Text = "Skip this record (do not update)";
            this.lblSkipRecord.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblSkipRecord.Click += new System.EventHandler(this.btnSkipRecord_Click);
            // 
            // lblCancelImport
            // 
            this.lblCancelImport.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblCancelImport.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblCancelImport.ImageIndex = 1;
            this.lblCancelImport.ImageList = this.imageList1;
            this.lblCancelImport.Location = new System.Drawing.Point(12, 118);
            this.lblCancelImport.Name = "lblCancelImport";
            this.lblCancelImport.Size = new System.Drawing.Size(126, 19);
            this.lblCancelImport.TabIndex = 11;
            this.lblCancelImport.TabStop = true;
            this.lblCancelImport.Text = "Cancel Import";
            this.lblCancelImport.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblCancelImport.Click += new System.EventHandler(this.btnCancelImport_Click);
            // 
            // pnlTitle
            // 
            this.pnlTitle.Controls.Add(this.label1);
            this.pnlTitle.Controls.Add(this.lblDBRecord);
            this.pnlTitle.Controls.Add(this.lblImportRecord);
            this.pnlTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTitle.ForeColor = System.Drawing.Color.Blue;
            this.pnlTitle.Location = new System.Drawing.Point(0, 27);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Size = new System.Drawing.Size(520, 20);
            this.pnlTitle.TabIndex = 23;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Column Name";
            // 
            // lblDBRecord
            // 
            this.lblDBRecord.AutoSize = true;
            this.lblDBRecord.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblDBRecord.Location = new System.Drawing.Point(156, 3);
            this.lblDBRecord.Name = "lblDBRecord";
            this.lblDBRecord.Size = new System.Drawing.Size(106, 13);
            this.lblDBRecord.TabIndex = 11;
            this.lblDBRecord.Text = "Database Record";
            // 
            // lblImportRecord
            // 
            this.lblImportRecord.AutoSize = true;
            this.lblImportRecord.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblImportRecord.Location = new System.Drawing.Point(358, 3);
            this.lblImportRecord.Name = "lblImportRecord";
            this.lblImportRecord.Size = new System.Drawing.Size(104, 13);
            this.lblImportRecord.TabIndex = 10;
            this.lblImportRecord.Text = "Importing Record";
            // 
            // frmMergeEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 781);
            this.Controls.Add(this.pnlTitle);
            this.Controls.Add(this.gbBottom);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.pnlSubTitle);
            this.Controls.Add(this.lbImportNotes);
            this.Controls.Add(this.lbDatabaseNotes);
            this.Controls.Add(this.lbImportValues);
            this.Controls.Add(this.lbDatabaseValues);
            this.Controls.Add(this.lbColumnNames);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(536, 819);
            this.Name = "frmMergeEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "E-Z Contact Book - Import Editor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMergeEditor_FormClosing);
            this.Resize += new System.EventHandler(this.frmMergeEditor_Resize);
            this.pnlSubTitle.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.gbBottom.ResumeLayout(false);
            this.pnlTitle.ResumeLayout(false);
            this.pnlTitle.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.ListBox lbColumnNames;
        private System.Windows.Forms.ListBox lbDatabaseValues;
        private System.Windows.Forms.ListBox lbImportValues;
        private System.Windows.Forms.ListBox lbDatabaseNotes;
        private System.Windows.Forms.ListBox lbImportNotes;
        private System.Windows.Forms.Panel pnlSubTitle;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.GroupBox gbBottom;
        private System.Windows.Forms.LinkLabel lblUpdateAllRecords;
        private System.Windows.Forms.LinkLabel lblUpdateCurrent;
        private System.Windows.Forms.LinkLabel lblSaveChanges;
        private System.Windows.Forms.LinkLabel lblSkipRecord;
        private System.Windows.Forms.LinkLabel lblCancelImport;
        private System.Windows.Forms.LinkLabel lblRevertEdit;
        private System.Windows.Forms.Panel pnlTitle;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblDBRecord;
        private System.Windows.Forms.Label lblImportRecord;
    }
}
