/*
 * Shows rows of a DataTable in a single-select list view and returns the row the user picks.
 * FillList sets up the columns and rows. A double-click or OK copies the selected row's texts into
 * sSelected, sets bSelect and closes the dialog with OK. Cancel closes it and leaves bSelect as it
 * was.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ra.StandardUI
{
	/// <summary>
	/// Lookup window: lists rows of a table and lets the user pick one.
	/// </summary>
	public class frmLookup : System.Windows.Forms.Form
	{
		public bool bSelect = false;
		public string[] sSelected;

		private System.Windows.Forms.ListView lvList;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmLookup()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lvList = new System.Windows.Forms.ListView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			//
			// lvList
			//
			this.lvList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvList.FullRowSelect = true;
			this.lvList.GridLines = true;
			this.lvList.HideSelection = false;
			this.lvList.MultiSelect = false;
			this.lvList.Name = "lvList";
			this.lvList.TabIndex = 0;
			this.lvList.View = System.Windows.Forms.View.Details;
			this.lvList.DoubleClick += new System.EventHandler(this.lvList_DoubleClick);
			//
			// panel1
			//
			this.panel1.Controls.Add(this.btnOK);
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 320);
			this.panel1.Size = new System.Drawing.Size(590, 40);
			this.panel1.Name = "panel1";
			//
			// btnOK
			//
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnOK.Location = new System.Drawing.Point(424, 8);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 24);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			//
			// btnCancel
			//
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(507, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "&Cancel";
			//
			// frmLookup
			//
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(590, 360);
			this.Controls.Add(this.lvList);
			this.Controls.Add(this.panel1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmLookup";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Lookup";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// columns, headers and widths are lists cut at separator and matched by position. A
		/// missing or blank width gives 100 and a missing header gives the column name. For
		/// example, widths "120,250" with three columns gives 120, 250 and 100.
		/// </summary>
		public void FillList(string title, DataTable table, string arg3, string columns, string headers, string widths, string separator)
		{
			string[] sep = new string[] { separator };
			string[] sColumns = columns.Split(sep, StringSplitOptions.None);
			string[] sHeaders = headers.Split(sep, StringSplitOptions.None);
			string[] sWidths = widths.Split(sep, StringSplitOptions.None);

			this.Text = title;
			lvList.Items.Clear();
			lvList.Columns.Clear();
			for (int i = 0; i < sColumns.Length; i++)
			{
				sColumns[i] = sColumns[i].Trim();
				string header = i < sHeaders.Length ? sHeaders[i].Trim() : sColumns[i];
				int width = 100;
				if (i < sWidths.Length && sWidths[i].Trim() != "")
					width = Convert.ToInt32(sWidths[i].Trim());
				lvList.Columns.Add(header, width);
			}

			foreach (DataRow row in table.Rows)
			{
				// The first listed column becomes the item text and the rest its sub-items, so
				// sSelected[0] holds that column's value; a name the table lacks makes the DataRow
				// indexer throw.
				ListViewItem item = new ListViewItem(row[sColumns[0]].ToString());
				for (int i = 1; i < sColumns.Length; i++)
					item.SubItems.Add(row[sColumns[i]].ToString());
				lvList.Items.Add(item);
			}
			if (lvList.Items.Count > 0)
				lvList.Items[0].Selected = true;
		}

		private void SelectRow()
		{
			// With nothing selected, the dialog stays open and sSelected keeps its earlier value.
			if (lvList.SelectedItems.Count == 0)
				return;

			ListViewItem item = lvList.SelectedItems[0];
			sSelected = new string[item.SubItems.Count];
			for (int i = 0; i < item.SubItems.Count; i++)
				sSelected[i] = item.SubItems[i].Text;
			bSelect = true;
			this.DialogResult = DialogResult.OK;
		}

		private void lvList_DoubleClick(object sender, System.EventArgs e)
		{
			SelectRow();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			SelectRow();
		}
	}
}
