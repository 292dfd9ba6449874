/*
 * Routes files dropped on the main form to an importer chosen by file extension, and a warning box
 * for any other type. A helper switches the grid's columns to fill mode, and the form's disposal
 * releases its component container.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Data;
using Microsoft.Win32;
using VCLClasses;
using SKYPE4COMLib;
using Thought.vCards;

namespace EZContactBook
{
	public partial class frmMain : Form
	{
        private void frmMain_DragDrop(object sender, DragEventArgs e) {
            // Each dropped path is handled on its own, so an unsupported file only shows a warning
            // and the remaining files are still imported.
            foreach (String filePath in (String[])e.Data.GetData(DataFormats.FileDrop, false)) {
                // Lowercasing lets ".CSV" or ".Vcf" match the checks below.
                String ext = Path.GetExtension(filePath).ToLower();
                if ( UUtils.NotEmpty(ext) ) {
                    if ( ext == ".csv" ) {
                        // A CSV file goes to the Google importer only if it passes this check; any
                        // other CSV goes to the generic importer.
                        if ( IsValidGoogleCSVFile(filePath, true) ) {
                            ImportFromGoogleCSVFile(filePath);
                        } else {
                            ImportFromCSVFile(filePath);
                        }
                    } else if ( ext == ".fdb" ) {
                        ImportFromDatabaseFile(filePath);
                    } else if ( ext == ".vcf" ) {
                        ImportFromVCardFile(filePath);
                    } else {
                        MessageBox.Show("Can not import data from file '" + filePath + "'", "Unsupported File Type", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                } else {
                    // Paths with no extension get the same warning as unknown types.
                    MessageBox.Show("Can not import data from file '" + filePath + "'", "Unsupported File Type", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

		private void SetAutoSizeColumnModeFill()
		{
			// The mode is only set while the form is visible and not already in fill mode, so a
			// hidden form keeps its current sizing.
			if ( dataGridView1.AutoSizeColumnsMode != DataGridViewAutoSizeColumnsMode.Fill && this.Visible ) {
				dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The component container is released only on an explicit Dispose, not when called
			// with false.
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
