/*
 * A Windows Forms inquiry screen that lists containers filtered by container number, ship call
 * number, Pending/Done status and, for Done only, a date range. Filter gets a WHERE clause from
 * filtering, passes it to sql.OpenContSKIUpdLocInq, and binds the resulting "ContSKIUpdLoc" table
 * to the grid, whose InitializeLayout handler then captions and hides columns. Lookup buttons fill
 * a LookUpFrm through refsql, which borrows sql's connection at Load. Double-clicking a row opens
 * ContActivityListFrm for that row's cycleno, and Print reports from the dataset the last filter
 * filled.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using SolvoRio.SyriTia.Report;

namespace SolvoRio.SyriTia.Inquiry
{
	/// <summary>
	/// Summary description for ContSKIUpdLocInq.
	/// </summary>
	public class ContSKIUpdLocInq : System.Windows.Forms.Form
	{
		#region Controls

		/// <summary>
		/// Read by btnPrint_Click; this form only reads it and never assigns it.
		/// </summary>
		public SolvoRio.AccessRight.Access.AccessRights right = 
			new SolvoRio.AccessRight.Access.AccessRights();
		/// <summary>
		/// Holds the connection shared with refsql and the detail form, and dsUser, which Filter
		/// binds and Print reports from.
		/// </summary>
		public SolvoRio.SyriTia.Inquiry.InquirySql sql =
			new SolvoRio.SyriTia.Inquiry.InquirySql();

		public SolvoRio.SyriTia.Inquiry.InquirySql rptsql =
			new SolvoRio.SyriTia.Inquiry.InquirySql();

		//ref table
		SolvoRio.SyriTia.Sql.RefTableSql refsql = 
			new SolvoRio.SyriTia.Sql.RefTableSql();

		private Infragistics.Win.UltraWinGrid.UltraGrid dbGrid;

		#endregion


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel2;

		private System.Windows.Forms.Button btnFilter;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.Label label39;
		private System.Windows.Forms.Button btnCont;
		private System.Windows.Forms.TextBox txtContainer;
		private System.Windows.Forms.CheckBox chkDate;
		private System.Windows.Forms.DateTimePicker dDateTo;
		private System.Windows.Forms.DateTimePicker dDateFr;
		private System.Windows.Forms.Button btnPrint;

		private SolvoRio.SyriTia.Report.reportUtil rptObj = 
			new SolvoRio.SyriTia.Report.reportUtil();
		private System.Windows.Forms.Button btnLookSCN;

		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtSCN;
		private System.Windows.Forms.RadioButton rbDone;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.RadioButton rbPending;

		private System.Windows.Forms.Label lblTo;

		public ContSKIUpdLocInq()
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			this.dbGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.panel1 = new System.Windows.Forms.Panel();
			this.rbDone = new System.Windows.Forms.RadioButton();
			this.label3 = new System.Windows.Forms.Label();
			this.rbPending = new System.Windows.Forms.RadioButton();
			this.btnLookSCN = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.txtSCN = new System.Windows.Forms.TextBox();
			this.btnCont = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.txtContainer = new System.Windows.Forms.TextBox();
			this.dDateTo = new System.Windows.Forms.DateTimePicker();
			this.dDateFr = new System.Windows.Forms.DateTimePicker();
			this.lblTo = new System.Windows.Forms.Label();
			this.chkDate = new System.Windows.Forms.CheckBox();
			this.btnPrint = new System.Windows.Forms.Button();
			this.btnFilter = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label39 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dbGrid)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// dbGrid
			// 
			this.dbGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			appearance1.BackColor = System.Drawing.Color.White;
			appearance1.ForeColor = System.Drawing.Color.Navy;
			this.dbGrid.DisplayLayout.Appearance = appearance1;
			this.dbGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridBand1.ColHeaderLines = 2;
			this.dbGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			appearance2.BackColor = System.Drawing.Color.Gainsboro;
			appearance2.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
			appearance2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.dbGrid.DisplayLayout.CaptionAppearance = appearance2;
			appearance3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.dbGrid.DisplayLayout.GroupByBox.Appearance = appearance3;
			this.dbGrid.DisplayLayout.GroupByBox.ShowBandLabels = Infragistics.Win.UltraWinGrid.ShowBandLabels.IntermediateBandsOnly;
			this.dbGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.dbGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.dbGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.dbGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
			this.dbGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
			this.dbGrid.DisplayLayout.Override.BorderStyleRowSelector = Infragistics.Win.UIElementBorderStyle.None;
			this.dbGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			appearance4.BackColor = System.Drawing.Color.Gainsboro;
			appearance4.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.dbGrid.DisplayLayout.Override.HeaderAppearance = appearance4;
			this.dbGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			appearance5.BackColor = System.Drawing.Color.LightGreen;
			this.dbGrid.DisplayLayout.Override.RowAlternateAppearance = appearance5;
			appearance6.BackColor = System.Drawing.Color.White;
			this.dbGrid.DisplayLayout.Override.RowAppearance = appearance6;
			this.dbGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
			appearance7.BackColor = System.Drawing.Color.Ivory;
			this.dbGrid.DisplayLayout.Override.SummaryFooterAppearance = appearance7;
			this.dbGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.dbGrid.Location = new System.Drawing.Point(6, 160);
			this.dbGrid.Name = "dbGrid";
			this.dbGrid.Size = new System.Drawing.Size(620, 304);
			this.dbGrid.TabIndex = 5;
			this.dbGrid.Text = "Container Listing";
			this.dbGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(dbGrid_InitializeLayout);
			this.dbGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(Mouse_down);
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BackColor = System.Drawing.Color.Ivory;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.rbDone);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.rbPending);
			this.panel1.Controls.Add(this.btnLookSCN);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.txtSCN);
			this.panel1.Controls.Add(this.btnCont);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.txtContainer);
			this.panel1.Controls.Add(this.dDateTo);
			this.panel1.Controls.Add(this.dDateFr);
			this.panel1.Controls.Add(this.lblTo);
			this.panel1.Controls.Add(this.chkDate);
			this.panel1.Controls.Add(this.btnPrint);
			this.panel1.Controls.Add(this.btnFilter);
			this.panel1.Controls.Add(this.btnExit);
			this.panel1.Location = new System.Drawing.Point(8, 12);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(586, 90);
			this.panel1.TabIndex = 0;
			// 
			// rbDone
			// 
			this.rbDone.ForeColor = System.Drawing.SystemColors.Highlight;
			this.rbDone.Location = new System.Drawing.Point(394, 6);
			this.rbDone.Name = "rbDone";
			this.rbDone.Size = new System.Drawing.Size(76, 20);
			this.rbDone.TabIndex = 8;
			this.rbDone.Text = "Done";
			this.rbDone.CheckedChanged += new System.EventHandler(this.rbDone_CheckedChanged);
			// 
			// label3
			// 
			this.label3.ForeColor = System.Drawing.SystemColors.Highlight;
			this.label3.Location = new System.Drawing.Point(256, 6);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(68, 20);
			this.label3.TabIndex = 126;
			this.label3.Text = "Status";
			// 
			// rbPending
			// 
			this.rbPending.ForeColor = System.Drawing.SystemColors.Highlight;
			this.rbPending.Location = new System.Drawing.Point(326, 6);
			this.rbPending.Name = "rbPending";
			this.rbPending.Size = new System.Drawing.Size(104, 20);
			this.rbPending.TabIndex = 7;
			this.rbPending.Text = "Pending";
			this.rbPending.CheckedChanged += new System.EventHandler(this.rbPending_CheckedChanged);
			// 
			// btnLookSCN
			// 
			this.btnLookSCN.BackColor = System.Drawing.Color.CadetBlue;
			this.btnLookSCN.Location = new System.Drawing.Point(220, 30);
			this.btnLookSCN.Name = "btnLookSCN";
			this.btnLookSCN.Size = new System.Drawing.Size(30, 20);
			this.btnLookSCN.TabIndex = 3;
			this.btnLookSCN.Click += new System.EventHandler(this.btnLookSCN_Click);
			// 
			// label2
			// 
			this.label2.ForeColor = System.Drawing.SystemColors.Highlight;
			this.label2.Location = new System.Drawing.Point(12, 30);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(84, 17);
			this.label2.TabIndex = 118;
			this.label2.Text = "Ship Call No";
			// 
			// txtSCN
			// 
			this.txtSCN.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtSCN.ForeColor = System.Drawing.Color.Maroon;
			this.txtSCN.Location = new System.Drawing.Point(96, 30);
			this.txtSCN.MaxLength = 10;
			this.txtSCN.Name = "txtSCN";
			this.txtSCN.Size = new System.Drawing.Size(120, 20);
			this.txtSCN.TabIndex = 2;
			this.txtSCN.Text = "";
			// 
			// btnCont
			// 
			this.btnCont.BackColor = System.Drawing.Color.CadetBlue;
			this.btnCont.Location = new System.Drawing.Point(220, 6);
			this.btnCont.Name = "btnCont";
			this.btnCont.Size = new System.Drawing.Size(30, 20);
			this.btnCont.TabIndex = 1;
			this.btnCont.Click += new System.EventHandler(this.btnCont_Click);
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.SystemColors.Highlight;
			this.label1.Location = new System.Drawing.Point(12, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(82, 16);
			this.label1.TabIndex = 41;
			this.label1.Text = "Container No";
			// 
			// txtContainer
			// 
			this.txtContainer.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtContainer.ForeColor = System.Drawing.Color.Maroon;
			this.txtContainer.Location = new System.Drawing.Point(96, 6);
			this.txtContainer.Name = "txtContainer";
			this.txtContainer.Size = new System.Drawing.Size(120, 20);
			this.txtContainer.TabIndex = 0;
			this.txtContainer.Text = "";
			this.txtContainer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtContainer_KeyDown);
			// 
			// dDateTo
			// 
			this.dDateTo.CustomFormat = "dd/MM/yyyy";
			this.dDateTo.Enabled = false;
			this.dDateTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dDateTo.Location = new System.Drawing.Point(230, 56);
			this.dDateTo.Name = "dDateTo";
			this.dDateTo.Size = new System.Drawing.Size(94, 20);
			this.dDateTo.TabIndex = 6;
			// 
			// dDateFr
			// 
			this.dDateFr.CustomFormat = "dd/MM/yyyy";
			this.dDateFr.Enabled = false;
			this.dDateFr.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dDateFr.Location = new System.Drawing.Point(96, 56);
			this.dDateFr.Name = "dDateFr";
			this.dDateFr.Size = new System.Drawing.Size(94, 20);
			this.dDateFr.TabIndex = 5;
			// 
			// lblTo
			// 
			this.lblTo.ForeColor = System.Drawing.SystemColors.Highlight;
			this.lblTo.Location = new System.Drawing.Point(192, 57);
			this.lblTo.Name = "lblTo";
			this.lblTo.Size = new System.Drawing.Size(28, 18);
			this.lblTo.TabIndex = 54;
			this.lblTo.Text = "To";
			// 
			// chkDate
			// 
			this.chkDate.ForeColor = System.Drawing.SystemColors.Highlight;
			this.chkDate.Location = new System.Drawing.Point(12, 56);
			this.chkDate.Name = "chkDate";
			this.chkDate.Size = new System.Drawing.Size(82, 20);
			this.chkDate.TabIndex = 4;
			this.chkDate.Text = "Date From";
			this.chkDate.CheckedChanged += new System.EventHandler(this.chkDate_CheckedChanged);
			// 
			// btnPrint
			// 
			this.btnPrint.BackColor = System.Drawing.Color.White;
			this.btnPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnPrint.ForeColor = System.Drawing.Color.Maroon;
			this.btnPrint.Location = new System.Drawing.Point(500, 32);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(74, 22);
			this.btnPrint.TabIndex = 10;
			this.btnPrint.Text = "Print";
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// btnFilter
			// 
			this.btnFilter.BackColor = System.Drawing.Color.White;
			this.btnFilter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnFilter.ForeColor = System.Drawing.Color.Maroon;
			this.btnFilter.Location = new System.Drawing.Point(500, 6);
			this.btnFilter.Name = "btnFilter";
			this.btnFilter.Size = new System.Drawing.Size(74, 22);
			this.btnFilter.TabIndex = 9;
			this.btnFilter.Text = "Filter";
			this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
			// 
			// btnExit
			// 
			this.btnExit.BackColor = System.Drawing.Color.Maroon;
			this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnExit.ForeColor = System.Drawing.Color.White;
			this.btnExit.Location = new System.Drawing.Point(500, 58);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(74, 22);
			this.btnExit.TabIndex = 11;
			this.btnExit.Text = "Exit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel2.BackColor = System.Drawing.Color.Honeydew;
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this.panel1);
			this.panel2.Location = new System.Drawing.Point(6, 32);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(614, 116);
			this.panel2.TabIndex = 0;
			// 
			// label39
			// 
			this.label39.BackColor = System.Drawing.Color.CadetBlue;
			this.label39.Dock = System.Windows.Forms.DockStyle.Top;
			this.label39.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label39.ForeColor = System.Drawing.Color.White;
			this.label39.Location = new System.Drawing.Point(0, 0);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(630, 26);
			this.label39.TabIndex = 38;
			this.label39.Text = "Update Location In SKI Inquiry";
			// 
			// ContSKIUpdLocInq
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(630, 470);
			this.Controls.Add(this.label39);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.dbGrid);
			this.Name = "ContSKIUpdLocInq";
			this.Text = "Update Location In SKI Inquiry";
			this.Load += new System.EventHandler(this.ContSKIUpdLocInq_Load);
			this.Activated += new System.EventHandler(this.ContSKIUpdLocInq_Activated);
			((System.ComponentModel.ISupportInitialize)(this.dbGrid)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void ContSKIUpdLocInq_Load(object sender, System.EventArgs e)
		{
			// Lookups through refsql use this connection, so Load must run before either lookup
			// button is used.
			refsql.SetConnection = sql.GetConnection;

			//initial variable
			rbPending.Checked = true;
		}

		private void ContSKIUpdLocInq_Activated(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Runs when Filter binds a result set; captions assume the query returns at least eight
		/// columns in this order.
		/// </summary>
		private void dbGrid_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			//header
			dbGrid.DisplayLayout.Bands[0].Columns[0].Header.Caption = "SCN";
			dbGrid.DisplayLayout.Bands[0].Columns[1].Header.Caption = "Container\nNo";
			dbGrid.DisplayLayout.Bands[0].Columns[2].Header.Caption = "Status";
			dbGrid.DisplayLayout.Bands[0].Columns[3].Header.Caption = "Operator";
			dbGrid.DisplayLayout.Bands[0].Columns[4].Header.Caption = "Container\nAgent";
			dbGrid.DisplayLayout.Bands[0].Columns[5].Header.Caption = "Importer";
			dbGrid.DisplayLayout.Bands[0].Columns[6].Header.Caption = "Location";
			dbGrid.DisplayLayout.Bands[0].Columns[7].Header.Caption = "Date In";
			dbGrid.DisplayLayout.Bands[0].Columns[7].Format = "dd/MM/yyyy HH:mm";
			
			// hidden columns
			for (int i = 8; i < dbGrid.DisplayLayout.Bands[0].Columns.Count; i++)
				dbGrid.DisplayLayout.Bands[0].Columns[i].Hidden = true;
		}
		
		/// <summary>
		/// Option 0 loads containers and option 1 loads ship move-ins into the dialog's dataset;
		/// any other value shows the dialog with nothing loaded and changes no text box.
		/// </summary>
		private void LookUpFrm(int nOption)
		{
			SolvoRio.SyriTia.Utilities.LookUpFrm uFrm = 
				new SolvoRio.SyriTia.Utilities.LookUpFrm();

			switch (nOption)
			{
				case 0:
					refsql.OpenContainerTable(uFrm.ds);
					break;
				case 1:
					refsql.OpenShipMoveIn(uFrm.ds);
					break;
			}
			uFrm.ShowDialog(this);

			if (uFrm.bSelected)
			{
				switch (nOption)
				{
					case 0:
						txtContainer.Text = uFrm.GetCode;
						txtContainer.Focus();
						break;
					case 1:
						txtSCN.Text = uFrm.GetCode;
						break;
				}
			}
			// A form shown with ShowDialog is not disposed when it closes, so it is released here.
			uFrm.Dispose();
		}

		private void btnCont_Click(object sender, System.EventArgs e)
		{
			LookUpFrm(0);
		}

		private void chkDate_CheckedChanged(object sender, System.EventArgs e)
		{
			dDateFr.Enabled = chkDate.Checked;
			dDateTo.Enabled = chkDate.Checked;
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnFilter_Click(object sender, System.EventArgs e)
		{
			Filter();
		}

		private void Filter()
		{
			string sqlstr = "";

			filtering(ref sqlstr);
			if (sql.OpenContSKIUpdLocInq(sqlstr))
			{
				dbGrid.DataSource = sql.dsUser.Tables["ContSKIUpdLoc"];
				dbGrid.DataBind();
			}
			else
				MessageBox.Show(sql.GetErrorMsg);

			// Selecting all the text lets the next typed container number replace the old one.
			txtContainer.Focus();
			txtContainer.Select(0, txtContainer.Text.Length);
		}

		/// <summary>
		/// Every fragment ends in AND so they can be joined in any combination. The last four
		/// characters are then cut off, which removes " AND" from the status fragment or "AND "
		/// from the others. If every fragment is empty, sqlstr is left unchanged and the query has
		/// no WHERE.
		/// </summary>
		private void filtering(ref string sqlstr)
		{
			string sqlDate = "";

			string sqlSCN = "";
			string sqlCntNo = "";
			string strWhere = "";

			string statusFlag = "";

			// The date range applies only when Done is selected. The end bound is midnight after
			// the To date, so a To of the 5th gives "< 6th 00:00:00" and includes the whole 5th.
			if (chkDate.Checked)
				if ( rbDone.Checked)
					sqlDate = " (dateInCy >= '" + dDateFr.Value.ToString("dd/MMM/yyyy") + " 00:00:00' AND " +
						"dateInCy < '" + dDateTo.Value.AddDays(1).ToString("dd/MMM/yyyy") + " 00:00:00') AND ";

			if (rbPending.Checked)
				statusFlag =
					" (cylocation IS NULL) AND (unloaded = 0) AND";
			else if (rbDone.Checked)
				statusFlag =
					" (cylocation IS NOT NULL) AND (unloaded = 1) AND";

			// Quotes are doubled so a typed apostrophe stays inside the string literal.
			if (txtContainer.Text.Equals("") == false)
				sqlCntNo = " (containerno = '" + txtContainer.Text.Replace("'", "''") + "') AND ";

			if (txtSCN.Text.Equals("") == false)
				sqlSCN = " (scn = '" + txtSCN.Text.Replace("'", "''") + "') AND ";

			strWhere = sqlCntNo + sqlSCN + sqlDate + statusFlag;
			
			if (strWhere.Equals("") == false)
			{
				strWhere = strWhere.Substring(0, strWhere.Length - 4);
				sqlstr = " WHERE  " + strWhere;
			}
		}

		private void Mouse_down(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Clicks == 2)
			{
				Infragistics.Win.UIElement element;
				Infragistics.Win.UltraWinGrid.UltraGridRow row;

				element = dbGrid.DisplayLayout.UIElement.ElementFromPoint(new Point(e.X, e.Y));
				// GetContext returns null when the double-click lands on a header or empty grid
				// area, so only real rows open the detail form.
				row = (Infragistics.Win.UltraWinGrid.UltraGridRow)element.GetContext(typeof(Infragistics.Win.UltraWinGrid.UltraGridRow));
				if (row != null)
				{

					ContActivityListFrm UFrm = new ContActivityListFrm();
					UFrm.sql.SetConnection = sql.GetConnection;
					UFrm.cycleno = row.Cells["cycleno"].Value.ToString();
					UFrm.ShowDialog(this);
					UFrm.Dispose();
				}
			}
		}

		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			// Prints whatever sql.dsUser currently holds, so the report follows the last filter
			// run.
			if (right.Print != 1)
			{
				MessageBox.Show("Access Denied...");
			}
			else
					rptObj.callReport("updLocInSKI", false, this, ref sql.dsUser);
			
		}

		private void btnLookSCN_Click(object sender, System.EventArgs e)
		{
			LookUpFrm(1);
		}

		/// <summary>
		/// Sets visibility without checking Checked, and chkDate may stay checked while hidden.
		/// filtering ignores the date range unless Done is selected, so this does not affect the
		/// query.
		/// </summary>
		private void rbPending_CheckedChanged(object sender, System.EventArgs e)
		{
			chkDate.Visible = false;
			dDateFr.Visible = false;
			lblTo.Visible = false;
			dDateTo.Visible = false;
		}

		private void rbDone_CheckedChanged(object sender, System.EventArgs e)
		{
			chkDate.Visible = true;
			dDateFr.Visible = true;
			lblTo.Visible = true;
			dDateTo.Visible = true;
		}

		/// <summary>
		/// Clears only controls whose runtime type name is exactly "TextBox", so subclasses keep
		/// their text. The focus and checkbox reset run again at every level of the recursion.
		/// </summary>
		private void InitialControlVal(Control ctrl)
		{
			foreach(Control C in ctrl.Controls)
			{
				if (C.HasChildren) InitialControlVal(C);
				switch(C.GetType().Name)
				{
					case "TextBox":
						C.Text = "";
						break;
				}
			}
			txtContainer.Focus();
			chkDate.Checked = false;
		}

		/// <summary>
		/// Enter in the container box runs the same filter as the Filter button.
		/// </summary>
		private void txtContainer_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
				Filter();
		}

	}
}
