/*
 * A Windows Forms inquiry screen that lists containers in a stuffing or unstuffing update process,
 * filtered by container number, ship call number and status. The caller sets FormType before the
 * form loads, and that value chooses the captions, the query method and the report name. Filter
 * asks filtering for a WHERE fragment, hands it to the InquirySql query and binds the resulting
 * table to the grid, whose InitializeLayout handler renames the leading columns. The lookup
 * buttons fill the text boxes from a LookUpFrm dialog, and Print runs a report over the same data
 * set after an access check.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data; 

using System.Data.SqlClient;

namespace SolvoRio.SyriTia.Inquiry
{
	public class ContStuffUnStuffUpdProcessInq : System.Windows.Forms.Form
	{
        /// <summary>
        /// Bound in Filter to the "ContStuffUpdProcess" table of sql.dsUser for both stuffing and
        /// unstuffing.
        /// </summary>
        Infragistics.Win.UltraWinGrid.UltraGrid dbGrid;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rbDone;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton rbPending;
        private System.Windows.Forms.Button btnLookSCN;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtSCN;
        private System.Windows.Forms.Button btnCont;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtContainer;
        private System.Windows.Forms.DateTimePicker dDateTo;
        private System.Windows.Forms.DateTimePicker dDateFr;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.CheckBox chkDate;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnFilter;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rdbOut;
        private System.Windows.Forms.Label lblForm;
        /// <summary>
        /// Print is refused when this object's Print value is 0.
        /// </summary>
        public SolvoRio.AccessRight.Access.AccessRights right = new SolvoRio.AccessRight.Access.AccessRights();
        /// <summary>
        /// Runs the inquiry queries; its dsUser data set feeds both the grid and the printed
        /// report.
        /// </summary>
        public InquirySql sql = new InquirySql();
        public InquirySql rptsql = new InquirySql();
        /// <summary>
        /// Fills the lookup dialogs; Load gives it sql's connection.
        /// </summary>
        private SolvoRio.SyriTia.Sql.RefTableSql refsql = new SolvoRio.SyriTia.Sql.RefTableSql();
        private SolvoRio.SyriTia.Report.reportUtil rptObj = new SolvoRio.SyriTia.Report.reportUtil();
        /// <summary>
        /// Compared case-sensitively with "Stuffing"; any other value, including the empty default,
        /// selects the unstuffing queries, captions and report.
        /// </summary>
        public string FormType=""; 
		private System.ComponentModel.Container components = null;

		public ContStuffUnStuffUpdProcessInq()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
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
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnFilter = new System.Windows.Forms.Button();
            this.rdbOut = new System.Windows.Forms.RadioButton();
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
            this.btnExit = new System.Windows.Forms.Button();
            this.lblForm = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dbGrid)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dbGrid
            // 
            this.dbGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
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
            this.dbGrid.DisplayLayout.GroupByBox.ShowBandLabels = Infragistics.Win.UltraWinGrid.ShowBandLabels.All;
            this.dbGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.dbGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.dbGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.dbGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this.dbGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this.dbGrid.DisplayLayout.Override.BorderStyleRowSelector = Infragistics.Win.UIElementBorderStyle.None;
            this.dbGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            appearance4.BackColor = System.Drawing.Color.Gainsboro;
            appearance4.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
            this.dbGrid.DisplayLayout.Override.HeaderAppearance = appearance4;
            this.dbGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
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
            this.dbGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.dbGrid_InitializeLayout);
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
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.Ivory;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.btnFilter);
            this.panel1.Controls.Add(this.rdbOut);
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
            this.panel1.Controls.Add(this.btnExit);
            this.panel1.Location = new System.Drawing.Point(8, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(586, 90);
            this.panel1.TabIndex = 0;
            // 
            // btnFilter
            // 
            this.btnFilter.BackColor = System.Drawing.Color.White;
            this.btnFilter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFilter.ForeColor = System.Drawing.Color.Maroon;
            this.btnFilter.Location = new System.Drawing.Point(500, 6);
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Size = new System.Drawing.Size(74, 22);
            this.btnFilter.TabIndex = 10;
            this.btnFilter.Text = "Filter";
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // rdbOut
            // 
            this.rdbOut.BackColor = System.Drawing.Color.Ivory;
            this.rdbOut.ForeColor = System.Drawing.SystemColors.Highlight;
            this.rdbOut.Location = new System.Drawing.Point(338, 24);
            this.rdbOut.Name = "rdbOut";
            this.rdbOut.Size = new System.Drawing.Size(128, 20);
            this.rdbOut.TabIndex = 8;
            this.rdbOut.Text = "Out for Stuffing";
            // 
            // rbDone
            // 
            this.rbDone.BackColor = System.Drawing.Color.Ivory;
            this.rbDone.ForeColor = System.Drawing.SystemColors.Highlight;
            this.rbDone.Location = new System.Drawing.Point(338, 42);
            this.rbDone.Name = "rbDone";
            this.rbDone.Size = new System.Drawing.Size(128, 20);
            this.rbDone.TabIndex = 9;
            this.rbDone.Text = "Completed";
            this.rbDone.CheckedChanged += new System.EventHandler(this.rbDone_CheckedChanged);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Ivory;
            this.label3.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label3.Location = new System.Drawing.Point(262, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(68, 20);
            this.label3.TabIndex = 126;
            this.label3.Text = "Status";
            // 
            // rbPending
            // 
            this.rbPending.BackColor = System.Drawing.Color.Ivory;
            this.rbPending.ForeColor = System.Drawing.SystemColors.Highlight;
            this.rbPending.Location = new System.Drawing.Point(338, 6);
            this.rbPending.Name = "rbPending";
            this.rbPending.Size = new System.Drawing.Size(128, 22);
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
            this.label2.BackColor = System.Drawing.Color.Ivory;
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
            this.label1.BackColor = System.Drawing.Color.Ivory;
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
            this.dDateTo.Value = new System.DateTime(2005, 12, 6, 14, 24, 30, 390);
            this.dDateTo.Visible = false;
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
            this.dDateFr.Value = new System.DateTime(2005, 12, 6, 14, 24, 30, 437);
            this.dDateFr.Visible = false;
            // 
            // lblTo
            // 
            this.lblTo.BackColor = System.Drawing.Color.Ivory;
            this.lblTo.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblTo.Location = new System.Drawing.Point(192, 57);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(28, 18);
            this.lblTo.TabIndex = 54;
            this.lblTo.Text = "To";
            this.lblTo.Visible = false;
            // 
            // chkDate
            // 
            this.chkDate.BackColor = System.Drawing.Color.Ivory;
            this.chkDate.ForeColor = System.Drawing.SystemColors.Highlight;
            this.chkDate.Location = new System.Drawing.Point(12, 56);
            this.chkDate.Name = "chkDate";
            this.chkDate.Size = new System.Drawing.Size(82, 20);
            this.chkDate.TabIndex = 4;
            this.chkDate.Text = "Date From";
            this.chkDate.Visible = false;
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
            this.btnPrint.TabIndex = 11;
            this.btnPrint.Text = "Print";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnExit
            // 
            this.btnExit.BackColor = System.Drawing.Color.Maroon;
            this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExit.ForeColor = System.Drawing.Color.White;
            this.btnExit.Location = new System.Drawing.Point(500, 58);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(74, 22);
            this.btnExit.TabIndex = 12;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // lblForm
            // 
            this.lblForm.BackColor = System.Drawing.Color.CadetBlue;
            this.lblForm.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblForm.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblForm.ForeColor = System.Drawing.Color.White;
            this.lblForm.Location = new System.Drawing.Point(0, 0);
            this.lblForm.Name = "lblForm";
            this.lblForm.Size = new System.Drawing.Size(630, 26);
            this.lblForm.TabIndex = 38;
            this.lblForm.Text = "Update Process In Stuffing Inquiry";
            // 
            // ContStuffUnStuffUpdProcessInq
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(630, 470);
            this.Controls.Add(this.lblForm);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.dbGrid);
            this.Name = "ContStuffUnStuffUpdProcessInq";
            this.Text = "Update Process In Stuffing Inquiry";
            this.Load += new System.EventHandler(this.ContStuffUnStuffUpdProcessInq_Load);
            this.Activated += new System.EventHandler(this.ContStuffUnStuffUpdProcessInq_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.dbGrid)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		private void ContStuffUnStuffUpdProcessInq_Load(object sender, System.EventArgs e)
		{
			// Shares the inquiry connection so lookups run over it, so FormType and the connection
			// must be ready before the form is shown.
			refsql.SetConnection= sql.GetConnection;
            if (FormType.Equals("Stuffing"))
            {
                this.rdbOut.Text = "Out For Stuffing";
                this.lblForm.Text = this.Text;
            }
            else
            {
                this.rdbOut.Text = "Out For UnStuffing";
                this.lblForm.Text = "Update Process In Unstuffing Inquiry";
            }
		}

		private void ContStuffUnStuffUpdProcessInq_Activated(object sender, System.EventArgs e)
		{
			// Runs only on the first activation, because the handler removes itself next; later
			// re-activations keep the user's entries.
			InitialControlVal(this.panel1);//Clear all the TextBox		
			this.Activated -= new System.EventHandler(this.ContStuffUnStuffUpdProcessInq_Activated);
		}

        private void dbGrid_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
            // Expects the bound table to hold at least eleven columns in this order: SCN, Ref No,
            // Container No, Status, Operator, Location, New Location, Cargo Type, Size, Stuffed,
            // Completed.
            this.dbGrid.DisplayLayout.Bands[0].Columns[0].Header.Caption = "SCN";
            this.dbGrid.DisplayLayout.Bands[0].Columns[1].Header.Caption = "Ref No";
            this.dbGrid.DisplayLayout.Bands[0].Columns[2].Header.Caption = "Container\nNo";
            this.dbGrid.DisplayLayout.Bands[0].Columns[3].Header.Caption = "Status";
            this.dbGrid.DisplayLayout.Bands[0].Columns[4].Header.Caption = "Operator";
            this.dbGrid.DisplayLayout.Bands[0].Columns[5].Header.Caption = "Location";
            this.dbGrid.DisplayLayout.Bands[0].Columns[6].Header.Caption = "New Location";
            this.dbGrid.DisplayLayout.Bands[0].Columns[7].Header.Caption = "Cargo \nType";
            this.dbGrid.DisplayLayout.Bands[0].Columns[8].Header.Caption = "Size";
            this.dbGrid.DisplayLayout.Bands[0].Columns[9].Header.Caption = "Stuffed";
            this.dbGrid.DisplayLayout.Bands[0].Columns[10].Header.Caption = "Completed";

            // Every column after the first eleven stays in the data but is hidden from the grid.
            for (int i = 11; i < this.dbGrid.DisplayLayout.Bands[0].Columns.Count; i++)
            {
                this.dbGrid.DisplayLayout.Bands[0].Columns[i].Hidden = true;
            }
		}
	
		private void Mouse_down(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Clicks == 2)
			{
				//Get Current element into A UIElement
				Infragistics.Win.UIElement elementCurrent = dbGrid.DisplayLayout.UIElement.ElementFromPoint(new System.Drawing.Point(e.X, e.Y));
				Infragistics.Win.UltraWinGrid.UltraGridRow row = (Infragistics.Win.UltraWinGrid.UltraGridRow)elementCurrent.GetContext(typeof(Infragistics.Win.UltraWinGrid.UltraGridRow));
					
				if(row!=null)
				{
				}
			}
		}

		/// <summary>
		/// Option 0 picks a container number and option 1 a ship call number: the matching
		/// reference table is loaded into the dialog's data set, the dialog is shown modally, and
		/// the chosen code is copied into the matching text box only when the user made a
		/// selection.
		/// </summary>
		private void LookUpFrm(int nOption)
		{
			SolvoRio.SyriTia.Utilities.LookUpFrm dlg = new SolvoRio.SyriTia.Utilities.LookUpFrm();  
			switch(nOption)
			{
				case 0:	//Container Table
					refsql.OpenContainerTable(dlg.ds);
					break;
                case 1:     //Shipment Table
					refsql.OpenShipMoveIn(dlg.ds);	
					break;
			}
			dlg.ShowDialog(this);
			if(dlg.bSelected == true)
			{
				switch(nOption)
				{
					case 0:	//Container Number
						this.txtContainer.Text = dlg.GetCode;
						this.txtContainer.Focus();
						break;
                    case 1: //Shipment SCN
						this.txtSCN.Text = dlg.GetCode;
						break;
				}
			}
			// The dialog is disposed whether or not a code was picked.
			dlg.Dispose();
		}

		private void btnCont_Click(object sender, System.EventArgs e)
		{
			LookUpFrm(0);
		}

		private void btnLookSCN_Click(object sender, System.EventArgs e)
		{
			this.LookUpFrm(1);
		}

		

		private void chkDate_CheckedChanged(object sender, System.EventArgs e)
		{
			this.dDateFr.Enabled = this.chkDate.Checked;
			this.dDateTo.Enabled = this.chkDate.Checked;
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			//Check Access Right with the process type of the Usergroup 
			if(right.Print==0) 
			{
				MessageBox.Show("Access Denied...");
				return;
			}
            // The report name follows FormType, and the report reads the data set that the last
            // Filter left in sql.dsUser.
            if(FormType.Equals("Stuffing"))
                this.rptObj.callReport("updProcessInqStuffing", false, this, ref this.sql.dsUser);
            else
                this.rptObj.callReport("updProcessInqUnStuffing", false, this, ref this.sql.dsUser);

		}

		private void btnFilter_Click(object sender, System.EventArgs e)
		{
			Filter();
		}

        /// <summary>
        /// Shared by the Filter button and the Enter key in the container box; on failure the grid
        /// keeps its previous binding and the query's error text is shown.
        /// </summary>
        private void Filter()
        {
            // Stays empty unless filtering adds at least one condition, in which case the query
            // runs with no WHERE clause.
            string sqlWhere = "";

            //Filtering
            filtering(ref sqlWhere);

            if (FormType.Equals("Stuffing"))
            {
                if (this.sql.OpenContStuffUpdProcessInq(sqlWhere) == true)
                {
                    this.dbGrid.DataSource = this.sql.dsUser.Tables["ContStuffUpdProcess"];
                    this.dbGrid.DataBind();
                }
                else
                {
                    MessageBox.Show(this.sql.GetErrorMsg);
                }
            }
            else
            {
                if (this.sql.OpenContUnStuffUpdProcessInq(sqlWhere) == true)
                {
                    this.dbGrid.DataSource = this.sql.dsUser.Tables["ContStuffUpdProcess"];
                    this.dbGrid.DataBind();
                }
                else
                {
                    MessageBox.Show(this.sql.GetErrorMsg);
                }

            }
            // Selecting the whole container number lets the next typed number replace it at once.
            this.txtContainer.Focus();
            this.txtContainer.Select(0, this.txtContainer.Text.Length);

        }

		//Filtering
		private void filtering(ref string sqlstr)
		{
			string strSQL1 = "";
			string strSQL2 = "";
			string strSQL3 = "";
            string strSQL4 = "";
            // Pending means not yet stuffed (or unstuffed) and not completed, the middle option
            // means stuffed but not completed, and Completed means both flags are 1.
            if (FormType.Equals("Stuffing"))
            {
                if (this.rbPending.Checked) strSQL4 = " (sh.stuffed = 0) AND (sh.completed = 0) AND";
                else if (this.rdbOut.Checked) strSQL4 = " (sh.stuffed = 1) AND (sh.completed = 0) AND";
                else if (this.rbDone.Checked) strSQL4 = " (sh.stuffed = 1) AND (sh.completed = 1) AND";
                
            }
            else
            {
                if (this.rbPending.Checked) strSQL4 = " (sh.unstuffed = 0) AND (sh.completed = 0) AND";
                else if (this.rdbOut.Checked) strSQL4 = " (sh.unstuffed = 1) AND (sh.completed = 0) AND";
                else if (this.rbDone.Checked) strSQL4 = " (sh.unstuffed = 1) AND (sh.completed = 1) AND";
            
            }

			// Single quotes are doubled so a typed quote stays inside the SQL string literal.
			if(this.txtContainer.Text.Equals("") == false ) strSQL1 = " (s.containerno = '" + this.txtContainer.Text.Replace("'", "''") + "') AND ";
			if(this.txtSCN.Text.Equals("") == false ) strSQL2 = " (s.scn = '" + this.txtSCN.Text.Replace("'", "''") + "') AND ";
  

			string strSQLAll;
			strSQLAll = strSQL1 + strSQL2 + strSQL3 + strSQL4;
			
			// When the container and SCN fields are empty and the status condition is present, the
			// text ends in "AND" without a trailing space, so removing four characters also
			// removes the space before it.
			if(!strSQLAll.Equals(""))
			{
				strSQLAll = strSQLAll.Substring(0, strSQLAll.Length - 4);
				sqlstr = " WHERE  " + strSQLAll;
			}
		}

		/// <summary>
		/// Hides the date range controls whenever the Pending option changes state.
		/// </summary>
		private void rbPending_CheckedChanged(object sender, System.EventArgs e)
		{
			this.chkDate.Visible = false;
			this.dDateFr.Visible = false;
			this.lblTo.Visible = false;
			this.dDateTo.Visible = false;			
		}

		private void rbDone_CheckedChanged(object sender, System.EventArgs e)
		{
	
		}

        /// <summary>
        /// Walks the control tree depth first and blanks each control whose runtime type name is
        /// exactly "TextBox", so subclasses are left alone. The closing resets run again at the end
        /// of each recursive call.
        /// </summary>
        private void InitialControlVal(Control ctrl)
		{
			foreach(Control c in ctrl.Controls)
			{
				if(c.HasChildren)
					InitialControlVal(c);

				switch( c.GetType().Name)
				{
					case "TextBox":
						c.Text="";
						break;
				}			
			}
            this.txtContainer.Focus();
            // Pending is the default status, so a freshly opened screen filters on pending work.
            this.rbPending.Checked = true;
            this.chkDate.Checked = false;
		}

		private void txtContainer_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter in the container box runs the same query as the Filter button.
			if(e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				Filter();	
			}	
		}



	}
}
