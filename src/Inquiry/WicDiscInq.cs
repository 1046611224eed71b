/*
 * A Windows Forms inquiry screen that lists the containers of one ship call in a grid, with totals
 * in header labels. nWicMode switches every mode-dependent step between import discharge (0) and
 * export loading (any other value): titles, lookup tables, query method, one column caption and
 * report name. Filter builds optional WHERE fragments from the crane operator and date range and
 * passes them, with the ship call text, to InquirySql. It then binds the WICDISCSTAT table and
 * attaches a custom summary, whose OnSummary event copies totals into the labels. Load must give
 * refsql the query connection before any lookup runs.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace SolvoRio.SyriTia.Inquiry 
{
	public class WicDiscInq : System.Windows.Forms.Form
	{
		private Infragistics.Win.UltraWinGrid.UltraGrid dbGrid;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lbShipAgentName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtSCN;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button btnFilter;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.Button btnPrint;
		private System.Windows.Forms.Button btnLookSCN;
		private System.Windows.Forms.Label lbMsg;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Label hdrRestowBV;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label hdrRestowB;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label hdrTonnage;
		private System.Windows.Forms.Label hdrPicked;
		private System.Windows.Forms.Label label34;
		private System.Windows.Forms.Label hdrMT;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.Label hdrLCL;
		private System.Windows.Forms.Label hdrFCL;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.Label hdrTtl;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Label hdr45;
		private System.Windows.Forms.Label hdr40;
		private System.Windows.Forms.Label hdr20;
		private System.Windows.Forms.Label hdrUnPick;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnLookCrnOptr;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtCraneOptr;
		private System.Windows.Forms.CheckBox chkDate;
		private System.Windows.Forms.DateTimePicker dPickTo;
		private System.Windows.Forms.DateTimePicker dPickFr;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label hdrRestowY;
		private System.Windows.Forms.Label lbMode2;
		private System.Windows.Forms.Label lbMode1;


		public bool SetExpInq
		{
			set { _bExpInq = value;	}
		}

		/// <summary>
		/// 0 selects import/discharge and any other value selects export/loading; set it before the
		/// form loads, because Load and the grid layout handler read it.
		/// </summary>
		public int nWicMode=0;
        public SolvoRio.AccessRight.Access.AccessRights right = new SolvoRio.AccessRight.Access.AccessRights();
		public InquirySql sql = new InquirySql();
		private SolvoRio.SyriTia.Sql.RefTableSql refsql = new SolvoRio.SyriTia.Sql.RefTableSql();
		private SolvoRio.SyriTia.Report.reportUtil rptObj = new SolvoRio.SyriTia.Report.reportUtil();

		internal bool _bExpInq=false;
		/// <summary>
		/// Custom summary calculator that DbGridSummary attaches to the SIZE column; its OnSummary
		/// event supplies the values shown in the header labels.
		/// </summary>
		internal WICUtraSummary wicsumm = new WICUtraSummary();



		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public WicDiscInq()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.chkDate = new System.Windows.Forms.CheckBox();
            this.dPickTo = new System.Windows.Forms.DateTimePicker();
            this.dPickFr = new System.Windows.Forms.DateTimePicker();
            this.btnLookCrnOptr = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txtCraneOptr = new System.Windows.Forms.TextBox();
            this.btnLookSCN = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnFilter = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.lbShipAgentName = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtSCN = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.hdrRestowY = new System.Windows.Forms.Label();
            this.hdrUnPick = new System.Windows.Forms.Label();
            this.lbMode2 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.hdrMT = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.hdrLCL = new System.Windows.Forms.Label();
            this.hdrFCL = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.hdrTtl = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.hdr45 = new System.Windows.Forms.Label();
            this.hdr40 = new System.Windows.Forms.Label();
            this.hdr20 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.hdrRestowBV = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.hdrRestowB = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.hdrTonnage = new System.Windows.Forms.Label();
            this.hdrPicked = new System.Windows.Forms.Label();
            this.lbMode1 = new System.Windows.Forms.Label();
            this.lbMsg = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dbGrid)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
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
            this.dbGrid.DisplayLayout.GroupByBox.ShowBandLabels = Infragistics.Win.UltraWinGrid.ShowBandLabels.Never;
            this.dbGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.TemplateOnBottom;
            this.dbGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.dbGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.dbGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;
            this.dbGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
            this.dbGrid.DisplayLayout.Override.BorderStyleRowSelector = Infragistics.Win.UIElementBorderStyle.Solid;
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
            this.dbGrid.Location = new System.Drawing.Point(6, 173);
            this.dbGrid.Name = "dbGrid";
            this.dbGrid.Size = new System.Drawing.Size(686, 290);
            this.dbGrid.TabIndex = 5;
            this.dbGrid.Text = "Listing";
            this.dbGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.dbGrid_InitializeLayout);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Ivory;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.chkDate);
            this.panel1.Controls.Add(this.dPickTo);
            this.panel1.Controls.Add(this.dPickFr);
            this.panel1.Controls.Add(this.btnLookCrnOptr);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.txtCraneOptr);
            this.panel1.Controls.Add(this.btnLookSCN);
            this.panel1.Controls.Add(this.btnPrint);
            this.panel1.Controls.Add(this.btnFilter);
            this.panel1.Controls.Add(this.btnExit);
            this.panel1.Controls.Add(this.lbShipAgentName);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.txtSCN);
            this.panel1.Location = new System.Drawing.Point(8, 6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(333, 126);
            this.panel1.TabIndex = 0;
            // 
            // label5
            // 
            this.label5.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label5.Location = new System.Drawing.Point(68, 92);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(24, 18);
            this.label5.TabIndex = 123;
            this.label5.Text = "To";
            // 
            // chkDate
            // 
            this.chkDate.ForeColor = System.Drawing.SystemColors.Highlight;
            this.chkDate.Location = new System.Drawing.Point(10, 70);
            this.chkDate.Name = "chkDate";
            this.chkDate.Size = new System.Drawing.Size(84, 20);
            this.chkDate.TabIndex = 4;
            this.chkDate.Text = "Date From";
            this.chkDate.CheckedChanged += new System.EventHandler(this.chkDate_CheckedChanged);
            // 
            // dPickTo
            // 
            this.dPickTo.CustomFormat = "dd/MM/yyyy";
            this.dPickTo.Enabled = false;
            this.dPickTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dPickTo.Location = new System.Drawing.Point(96, 90);
            this.dPickTo.Name = "dPickTo";
            this.dPickTo.Size = new System.Drawing.Size(94, 20);
            this.dPickTo.TabIndex = 6;
            // 
            // dPickFr
            // 
            this.dPickFr.CustomFormat = "dd/MM/yyyy";
            this.dPickFr.Enabled = false;
            this.dPickFr.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dPickFr.Location = new System.Drawing.Point(96, 68);
            this.dPickFr.Name = "dPickFr";
            this.dPickFr.Size = new System.Drawing.Size(94, 20);
            this.dPickFr.TabIndex = 5;
            // 
            // btnLookCrnOptr
            // 
            this.btnLookCrnOptr.BackColor = System.Drawing.Color.CadetBlue;
            this.btnLookCrnOptr.Location = new System.Drawing.Point(206, 46);
            this.btnLookCrnOptr.Name = "btnLookCrnOptr";
            this.btnLookCrnOptr.Size = new System.Drawing.Size(28, 20);
            this.btnLookCrnOptr.TabIndex = 3;
            this.btnLookCrnOptr.Click += new System.EventHandler(this.btnLookCrnOptr_Click);
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label3.Location = new System.Drawing.Point(10, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 16);
            this.label3.TabIndex = 118;
            this.label3.Text = "Crane Operator";
            // 
            // txtCraneOptr
            // 
            this.txtCraneOptr.ForeColor = System.Drawing.Color.Maroon;
            this.txtCraneOptr.Location = new System.Drawing.Point(96, 46);
            this.txtCraneOptr.Name = "txtCraneOptr";
            this.txtCraneOptr.Size = new System.Drawing.Size(108, 20);
            this.txtCraneOptr.TabIndex = 2;
            this.txtCraneOptr.Text = "";
            // 
            // btnLookSCN
            // 
            this.btnLookSCN.BackColor = System.Drawing.Color.CadetBlue;
            this.btnLookSCN.Location = new System.Drawing.Point(206, 6);
            this.btnLookSCN.Name = "btnLookSCN";
            this.btnLookSCN.Size = new System.Drawing.Size(28, 20);
            this.btnLookSCN.TabIndex = 1;
            this.btnLookSCN.Click += new System.EventHandler(this.btnLookSCN_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.BackColor = System.Drawing.Color.White;
            this.btnPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrint.ForeColor = System.Drawing.Color.Maroon;
            this.btnPrint.Location = new System.Drawing.Point(246, 36);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(74, 26);
            this.btnPrint.TabIndex = 8;
            this.btnPrint.Text = "Print";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnFilter
            // 
            this.btnFilter.BackColor = System.Drawing.Color.White;
            this.btnFilter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFilter.ForeColor = System.Drawing.Color.Maroon;
            this.btnFilter.Location = new System.Drawing.Point(246, 6);
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Size = new System.Drawing.Size(74, 26);
            this.btnFilter.TabIndex = 7;
            this.btnFilter.Text = "Filter";
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // btnExit
            // 
            this.btnExit.BackColor = System.Drawing.Color.Maroon;
            this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExit.ForeColor = System.Drawing.Color.White;
            this.btnExit.Location = new System.Drawing.Point(246, 68);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(74, 26);
            this.btnExit.TabIndex = 9;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // lbShipAgentName
            // 
            this.lbShipAgentName.ForeColor = System.Drawing.Color.Navy;
            this.lbShipAgentName.Location = new System.Drawing.Point(10, 28);
            this.lbShipAgentName.Name = "lbShipAgentName";
            this.lbShipAgentName.Size = new System.Drawing.Size(226, 16);
            this.lbShipAgentName.TabIndex = 47;
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label2.Location = new System.Drawing.Point(10, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(84, 16);
            this.label2.TabIndex = 42;
            this.label2.Text = "Ship Call No";
            // 
            // txtSCN
            // 
            this.txtSCN.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtSCN.ForeColor = System.Drawing.Color.Maroon;
            this.txtSCN.Location = new System.Drawing.Point(96, 6);
            this.txtSCN.Name = "txtSCN";
            this.txtSCN.Size = new System.Drawing.Size(108, 20);
            this.txtSCN.TabIndex = 0;
            this.txtSCN.Text = "";
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.Color.Honeydew;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Location = new System.Drawing.Point(6, 32);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(686, 140);
            this.panel2.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.LightYellow;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.label7);
            this.panel3.Controls.Add(this.hdrRestowY);
            this.panel3.Controls.Add(this.hdrUnPick);
            this.panel3.Controls.Add(this.lbMode2);
            this.panel3.Controls.Add(this.label34);
            this.panel3.Controls.Add(this.hdrMT);
            this.panel3.Controls.Add(this.label30);
            this.panel3.Controls.Add(this.label31);
            this.panel3.Controls.Add(this.hdrLCL);
            this.panel3.Controls.Add(this.hdrFCL);
            this.panel3.Controls.Add(this.label28);
            this.panel3.Controls.Add(this.hdrTtl);
            this.panel3.Controls.Add(this.label27);
            this.panel3.Controls.Add(this.label26);
            this.panel3.Controls.Add(this.label25);
            this.panel3.Controls.Add(this.hdr45);
            this.panel3.Controls.Add(this.hdr40);
            this.panel3.Controls.Add(this.hdr20);
            this.panel3.Controls.Add(this.label24);
            this.panel3.Controls.Add(this.hdrRestowBV);
            this.panel3.Controls.Add(this.label6);
            this.panel3.Controls.Add(this.hdrRestowB);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.hdrTonnage);
            this.panel3.Controls.Add(this.hdrPicked);
            this.panel3.Controls.Add(this.lbMode1);
            this.panel3.Location = new System.Drawing.Point(346, 5);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(326, 127);
            this.panel3.TabIndex = 82;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.LightYellow;
            this.label7.ForeColor = System.Drawing.Color.Navy;
            this.label7.Location = new System.Drawing.Point(188, 52);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(82, 21);
            this.label7.TabIndex = 99;
            this.label7.Text = "Restow-Yard";
            // 
            // hdrRestowY
            // 
            this.hdrRestowY.BackColor = System.Drawing.Color.AliceBlue;
            this.hdrRestowY.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.hdrRestowY.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.hdrRestowY.ForeColor = System.Drawing.Color.Maroon;
            this.hdrRestowY.Location = new System.Drawing.Point(274, 52);
            this.hdrRestowY.Name = "hdrRestowY";
            this.hdrRestowY.Size = new System.Drawing.Size(42, 21);
            this.hdrRestowY.TabIndex = 98;
            this.hdrRestowY.Click += new System.EventHandler(this.hdrRestowY_Click);
            // 
            // hdrUnPick
            // 
            this.hdrUnPick.BackColor = System.Drawing.Color.AliceBlue;
            this.hdrUnPick.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.hdrUnPick.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.hdrUnPick.ForeColor = System.Drawing.Color.Maroon;
            this.hdrUnPick.Location = new System.Drawing.Point(274, 97);
            this.hdrUnPick.Name = "hdrUnPick";
            this.hdrUnPick.Size = new System.Drawing.Size(42, 20);
            this.hdrUnPick.TabIndex = 96;
            this.hdrUnPick.Click += new System.EventHandler(this.hdrUnPick_Click);
            // 
            // lbMode2
            // 
            this.lbMode2.BackColor = System.Drawing.Color.LightYellow;
            this.lbMode2.ForeColor = System.Drawing.Color.Navy;
            this.lbMode2.Location = new System.Drawing.Point(188, 97);
            this.lbMode2.Name = "lbMode2";
            this.lbMode2.Size = new System.Drawing.Size(82, 20);
            this.lbMode2.TabIndex = 97;
            this.lbMode2.Text = "UnDischarge";
            // 
            // label34
            // 
            this.label34.BackColor = System.Drawing.Color.LightYellow;
            this.label34.ForeColor = System.Drawing.Color.Navy;
            this.label34.Location = new System.Drawing.Point(88, 51);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(34, 20);
            this.label34.TabIndex = 95;
            this.label34.Text = "MT";
            // 
            // hdrMT
            // 
            this.hdrMT.BackColor = System.Drawing.Color.AliceBlue;
            this.hdrMT.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.hdrMT.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.hdrMT.ForeColor = System.Drawing.Color.Maroon;
            this.hdrMT.Location = new System.Drawing.Point(126, 51);
            this.hdrMT.Name = "hdrMT";
            this.hdrMT.Size = new System.Drawing.Size(58, 20);
            this.hdrMT.TabIndex = 94;
            // 
            // label30
            // 
            this.label30.BackColor = System.Drawing.Color.LightYellow;
            this.label30.ForeColor = System.Drawing.Color.Navy;
            this.label30.Location = new System.Drawing.Point(88, 29);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(34, 20);
            this.label30.TabIndex = 93;
            this.label30.Text = "LCL";
            // 
            // label31
            // 
            this.label31.BackColor = System.Drawing.Color.LightYellow;
            this.label31.ForeColor = System.Drawing.Color.Navy;
            this.label31.Location = new System.Drawing.Point(88, 7);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(34, 20);
            this.label31.TabIndex = 92;
            this.label31.Text = "FCL";
            // 
            // hdrLCL
            // 
            this.hdrLCL.BackColor = System.Drawing.Color.AliceBlue;
            this.hdrLCL.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.hdrLCL.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.hdrLCL.ForeColor = System.Drawing.Color.Maroon;
            this.hdrLCL.Location = new System.Drawing.Point(126, 29);
            this.hdrLCL.Name = "hdrLCL";
            this.hdrLCL.Size = new System.Drawing.Size(58, 20);
            this.hdrLCL.TabIndex = 91;
            // 
            // hdrFCL
            // 
            this.hdrFCL.BackColor = System.Drawing.Color.AliceBlue;
            this.hdrFCL.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.hdrFCL.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.hdrFCL.ForeColor = System.Drawing.Color.Maroon;
            this.hdrFCL.Location = new System.Drawing.Point(126, 7);
            this.hdrFCL.Name = "hdrFCL";
            this.hdrFCL.Size = new System.Drawing.Size(58, 20);
            this.hdrFCL.TabIndex = 90;
            // 
            // label28
            // 
            this.label28.BackColor = System.Drawing.Color.LightYellow;
            this.label28.ForeColor = System.Drawing.Color.Navy;
            this.label28.Location = new System.Drawing.Point(8, 73);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(34, 20);
            this.label28.TabIndex = 89;
            this.label28.Text = "Total";
            // 
            // hdrTtl
            // 
            this.hdrTtl.BackColor = System.Drawing.Color.AliceBlue;
            this.hdrTtl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.hdrTtl.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.hdrTtl.ForeColor = System.Drawing.Color.Maroon;
            this.hdrTtl.Location = new System.Drawing.Point(46, 73);
            this.hdrTtl.Name = "hdrTtl";
            this.hdrTtl.Size = new System.Drawing.Size(38, 20);
            this.hdrTtl.TabIndex = 88;
            // 
            // label27
            // 
            this.label27.BackColor = System.Drawing.Color.LightYellow;
            this.label27.ForeColor = System.Drawing.Color.Navy;
            this.label27.Location = new System.Drawing.Point(8, 51);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(34, 20);
            this.label27.TabIndex = 87;
            this.label27.Text = "45 \"";
            // 
            // label26
            // 
            this.label26.BackColor = System.Drawing.Color.LightYellow;
            this.label26.ForeColor = System.Drawing.Color.Navy;
            this.label26.Location = new System.Drawing.Point(8, 29);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(34, 20);
            this.label26.TabIndex = 86;
            this.label26.Text = "40 \"";
            // 
            // label25
            // 
            this.label25.BackColor = System.Drawing.Color.LightYellow;
            this.label25.ForeColor = System.Drawing.Color.Navy;
            this.label25.Location = new System.Drawing.Point(8, 7);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(34, 20);
            this.label25.TabIndex = 85;
            this.label25.Text = "20 \"";
            // 
            // hdr45
            // 
            this.hdr45.BackColor = System.Drawing.Color.AliceBlue;
            this.hdr45.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.hdr45.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.hdr45.ForeColor = System.Drawing.Color.Maroon;
            this.hdr45.Location = new System.Drawing.Point(46, 51);
            this.hdr45.Name = "hdr45";
            this.hdr45.Size = new System.Drawing.Size(38, 20);
            this.hdr45.TabIndex = 84;
            // 
            // hdr40
            // 
            this.hdr40.BackColor = System.Drawing.Color.AliceBlue;
            this.hdr40.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.hdr40.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.hdr40.ForeColor = System.Drawing.Color.Maroon;
            this.hdr40.Location = new System.Drawing.Point(46, 29);
            this.hdr40.Name = "hdr40";
            this.hdr40.Size = new System.Drawing.Size(38, 20);
            this.hdr40.TabIndex = 83;
            // 
            // hdr20
            // 
            this.hdr20.BackColor = System.Drawing.Color.AliceBlue;
            this.hdr20.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.hdr20.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.hdr20.ForeColor = System.Drawing.Color.Maroon;
            this.hdr20.Location = new System.Drawing.Point(46, 7);
            this.hdr20.Name = "hdr20";
            this.hdr20.Size = new System.Drawing.Size(38, 20);
            this.hdr20.TabIndex = 82;
            // 
            // label24
            // 
            this.label24.BackColor = System.Drawing.Color.LightYellow;
            this.label24.ForeColor = System.Drawing.Color.Navy;
            this.label24.Location = new System.Drawing.Point(188, 29);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(82, 20);
            this.label24.TabIndex = 78;
            this.label24.Text = "Restow-Vessel";
            // 
            // hdrRestowBV
            // 
            this.hdrRestowBV.BackColor = System.Drawing.Color.AliceBlue;
            this.hdrRestowBV.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.hdrRestowBV.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.hdrRestowBV.ForeColor = System.Drawing.Color.Maroon;
            this.hdrRestowBV.Location = new System.Drawing.Point(274, 29);
            this.hdrRestowBV.Name = "hdrRestowBV";
            this.hdrRestowBV.Size = new System.Drawing.Size(42, 20);
            this.hdrRestowBV.TabIndex = 77;
            this.hdrRestowBV.Click += new System.EventHandler(this.hdrRestowBV_Click);
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.LightYellow;
            this.label6.ForeColor = System.Drawing.Color.Navy;
            this.label6.Location = new System.Drawing.Point(188, 7);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(82, 20);
            this.label6.TabIndex = 76;
            this.label6.Text = "Restow-Berth";
            // 
            // hdrRestowB
            // 
            this.hdrRestowB.BackColor = System.Drawing.Color.AliceBlue;
            this.hdrRestowB.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.hdrRestowB.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.hdrRestowB.ForeColor = System.Drawing.Color.Maroon;
            this.hdrRestowB.Location = new System.Drawing.Point(274, 7);
            this.hdrRestowB.Name = "hdrRestowB";
            this.hdrRestowB.Size = new System.Drawing.Size(42, 20);
            this.hdrRestowB.TabIndex = 75;
            this.hdrRestowB.Click += new System.EventHandler(this.hdrRestowB_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.LightYellow;
            this.label1.ForeColor = System.Drawing.Color.Navy;
            this.label1.Location = new System.Drawing.Point(86, 73);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 20);
            this.label1.TabIndex = 62;
            this.label1.Text = "MTon";
            // 
            // hdrTonnage
            // 
            this.hdrTonnage.BackColor = System.Drawing.Color.AliceBlue;
            this.hdrTonnage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.hdrTonnage.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.hdrTonnage.ForeColor = System.Drawing.Color.Maroon;
            this.hdrTonnage.Location = new System.Drawing.Point(126, 73);
            this.hdrTonnage.Name = "hdrTonnage";
            this.hdrTonnage.Size = new System.Drawing.Size(58, 20);
            this.hdrTonnage.TabIndex = 60;
            // 
            // hdrPicked
            // 
            this.hdrPicked.BackColor = System.Drawing.Color.AliceBlue;
            this.hdrPicked.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.hdrPicked.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.hdrPicked.ForeColor = System.Drawing.Color.Maroon;
            this.hdrPicked.Location = new System.Drawing.Point(274, 75);
            this.hdrPicked.Name = "hdrPicked";
            this.hdrPicked.Size = new System.Drawing.Size(42, 19);
            this.hdrPicked.TabIndex = 65;
            this.hdrPicked.Click += new System.EventHandler(this.hdrPicked_Click);
            // 
            // lbMode1
            // 
            this.lbMode1.BackColor = System.Drawing.Color.LightYellow;
            this.lbMode1.ForeColor = System.Drawing.Color.Navy;
            this.lbMode1.Location = new System.Drawing.Point(188, 75);
            this.lbMode1.Name = "lbMode1";
            this.lbMode1.Size = new System.Drawing.Size(82, 19);
            this.lbMode1.TabIndex = 66;
            this.lbMode1.Text = "Discharged";
            // 
            // lbMsg
            // 
            this.lbMsg.BackColor = System.Drawing.Color.CadetBlue;
            this.lbMsg.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbMsg.ForeColor = System.Drawing.Color.White;
            this.lbMsg.Location = new System.Drawing.Point(0, 0);
            this.lbMsg.Name = "lbMsg";
            this.lbMsg.Size = new System.Drawing.Size(698, 26);
            this.lbMsg.TabIndex = 38;
            this.lbMsg.Text = "WIC-Discharging Status";
            // 
            // WicDiscInq
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(698, 470);
            this.Controls.Add(this.lbMsg);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.dbGrid);
            this.Name = "WicDiscInq";
            this.Text = "Import Inquiry";
            this.Load += new System.EventHandler(this.WicDiscInq_Load);
            this.Activated += new System.EventHandler(this.WicDiscInq_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.dbGrid)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		private void WicDiscInq_Load(object sender, System.EventArgs e)
		{
		
			chkDate.Checked = false;
			dPickFr.Enabled =chkDate.Checked;
			dPickTo.Enabled =chkDate.Checked;

			// Lookups run through refsql, so they share the inquiry's connection; a lookup clicked
			// before Load has set this would have no connection.
			refsql.SetConnection = sql.GetConnection;

			if(nWicMode==0)
			{
				this.Text ="WIC-Import";
				lbMsg.Text = "WIC-Discharging List";
			}
			else
			{
				this.Text ="WIC-Export";
				lbMsg.Text = "WIC-Loading List";
				lbMode1.Text = "Loaded";
				lbMode2.Text = "UnLoaded";
			}

			dbGrid.CreationFilter = new Utilities.RowSummaryTopcreationFilter();
		}

		/// <summary>
		/// Clears the text boxes on the first activation only.
		/// </summary>
		private void WicDiscInq_Activated(object sender, System.EventArgs e)
		{
			InitialControlVal(panel1);
			// Unsubscribing matters because the form is activated again whenever a lookup dialog
			// closes, and clearing then would wipe the code the user just picked.
			this.Activated -= new System.EventHandler(this.WicDiscInq_Activated);
		}

		/// <summary>
		/// Captions are set by position, so each query must return its columns in this order; fewer
		/// than eleven columns makes the indexing throw.
		/// </summary>
		private void dbGrid_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			dbGrid.DisplayLayout.Bands[0].Columns[0].Header.Caption = "Container";
			dbGrid.DisplayLayout.Bands[0].Columns[1].Header.Caption = "Status";
			dbGrid.DisplayLayout.Bands[0].Columns[2].Header.Caption = "Size";
			dbGrid.DisplayLayout.Bands[0].Columns[3].Header.Caption = "Type";
			dbGrid.DisplayLayout.Bands[0].Columns[4].Header.Caption = "Tonnage";
			dbGrid.DisplayLayout.Bands[0].Columns[5].Header.Caption = "Operator";
			dbGrid.DisplayLayout.Bands[0].Columns[6].Header.Caption = "Agent";

			if(nWicMode==0)
				dbGrid.DisplayLayout.Bands[0].Columns[7].Header.Caption = "Importer";
			else
				dbGrid.DisplayLayout.Bands[0].Columns[7].Header.Caption = "Exporter";

			dbGrid.DisplayLayout.Bands[0].Columns[8].Header.Caption = "Stowage"; 		 	 	  
			dbGrid.DisplayLayout.Bands[0].Columns[9].Header.Caption = "Crane\nOperator"; 		 	 	  
			dbGrid.DisplayLayout.Bands[0].Columns[10].Header.Caption = "Discharge\nDate"; 		 	 	  
			dbGrid.DisplayLayout.Bands[0].Columns[10].Format ="dd/MM/yy HH:mm";

			// Any column after index 10 stays loaded but hidden.
			for(int i=11; i<dbGrid.DisplayLayout.Bands[0].Columns.Count; i++)
			{
				dbGrid.DisplayLayout.Bands[0].Columns[i].Hidden = true;
			}

			e.Layout.Override.SummaryFooterCaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			for(int i=0; i < e.Layout.Bands.Count; i++)
			{
				e.Layout.Bands[i].ColHeaderLines = 2;
			}
		}


		/// <summary>
		/// nOption 2 fills the picker with crane operators and 3 with import or export ship calls.
		/// Any other value shows an empty picker. The selected code is copied only when the dialog
		/// reports bSelected.
		/// </summary>
		private void LookUpFrm(int nOption)
		{
			SolvoRio.SyriTia.Utilities.LookUpFrm frm = new Utilities.LookUpFrm();		
			switch(nOption)
			{
				case 2:
					refsql.OpenCraneOperator(frm.ds);
					break;

				case 3:
					if(nWicMode==0)
						refsql.OpenImportScnTb(frm.ds);
					else
						refsql.OpenExportScnTb(frm.ds);
					break;
			}

			frm.ShowDialog(this);
			if(frm.bSelected)
			{			
				switch(nOption)
				{
					case 3:
						txtSCN.Text = frm.GetCode;
						break;

					case 2:
						txtCraneOptr.Text = frm.GetCode;
						break;
				}
			}
			frm.Dispose();
		}


		private void btnLookSCN_Click(object sender, System.EventArgs e)
		{
			LookUpFrm(3);		
		}

		private void btnLookCrnOptr_Click(object sender, System.EventArgs e)
		{
			LookUpFrm(2);
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();	
		}

		private void btnFilter_Click(object sender, System.EventArgs e)
		{
			// The join stays "Left Outer" when no filter is given and becomes "inner" once a crane
			// or date condition is added.
			string strWhereCls="", strQ2="", strDateCls="", strJoinTb="Left Outer";

			// Single quotes are doubled so the operator code stays inside its SQL string literal.
			if(!txtCraneOptr.Text.Equals(""))
				strQ2 = " w.craneoprt ='" + txtCraneOptr.Text.Replace("'", "''") + "' AND "; 


			// The range is half-open: from midnight of the From day up to midnight after the To
			// day. A To day D therefore includes all of D, even when From and To are the same day.
			if(chkDate.Checked)
				strDateCls= " ( w.datepick>= '"+ dPickFr.Value.ToString("dd/MMM/yyyy") 
					+ " 00:00:00' AND w.datepick < '" + dPickTo.Value.AddDays(1).ToString("dd/MMM/yyyy")
					+ " 00:00:00') AND ";

			strWhereCls = strQ2 + strDateCls;
			if(!strWhereCls.Equals(""))
			{
				// Each fragment ends in " AND ", so cutting the last four characters drops the
				// final "AND " and leaves a space. For example, " w.craneoprt ='X' AND " becomes "
				// w.craneoprt ='X' ". With both fragments present, the AND between them stays.
				strWhereCls = " Where "+strWhereCls.Substring(0, strWhereCls.Length-4);
				strJoinTb="inner";
			}

			if(nWicMode==0)
				sql.OpenWicDiscStatus(txtSCN.Text, strWhereCls, strJoinTb);
			else
				sql.OpenWicLoadStatus(txtSCN.Text, strWhereCls, strJoinTb);

			// Both the discharge and load queries are expected to fill the table named WICDISCSTAT
			// in sql.dsUser.
			dbGrid.DataSource = sql.dsUser.Tables["WICDISCSTAT"];
			dbGrid.DataBind();

			// Connects wicsumm's event to the label update before the summary is attached, so
			// computed totals reach the header.
			wicsumm.OnSummary += new WICGridSummary(OnSummary);
			DbGridSummary();
		}		


		private void OnSummary(WICSummaryValue summ)
		{
			hdr20.Text = summ.n20.ToString();
			hdr40.Text = summ.n40.ToString();
			hdr45.Text = summ.n45.ToString();
			hdrFCL.Text = summ.nFCL.ToString();
			hdrLCL.Text = summ.nLCL.ToString();
			hdrMT.Text = summ.nMT.ToString();
			hdrTtl.Text = summ.count.ToString();
			hdrPicked.Text = summ.pick.ToString();
			hdrUnPick.Text = summ.unpick.ToString();
			hdrRestowB.Text = summ.nRESB.ToString();
			hdrRestowBV.Text = summ.nRESV.ToString();
			hdrRestowY.Text = summ.nRESY.ToString();
			hdrTonnage.Text = summ.nTonnage.ToString();		
		}

		private void DbGridSummary()
		{
			Infragistics.Win.UltraWinGrid.UltraGridBand cBand = dbGrid.DisplayLayout.Bands[0];
			// The band keeps its summary across filters; once one exists, later rebinds reuse it
			// instead of adding another.
			if(cBand.Summaries.Count >0) return;		
			// The custom summary is computed by wicsumm over the column named SIZE, so the query
			// must return a column with that exact name.
			Infragistics.Win.UltraWinGrid.SummarySettings sumset= cBand.Summaries.Add( 
				Infragistics.Win.UltraWinGrid.SummaryType.Custom, wicsumm, cBand.Columns["SIZE"], 
				Infragistics.Win.UltraWinGrid.SummaryPosition.UseSummaryPositionColumn, null);
		
			sumset.SummaryPosition= Infragistics.Win.UltraWinGrid.SummaryPosition.Left;
			// With the "#####" pattern, a total of 0 prints as an empty number rather than "0".
			sumset.DisplayFormat = "Total Container = {0:#####} Unit";
			sumset.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;

			sumset.Appearance.ForeColor = Color.Maroon;
			sumset.Appearance.BackColor = Color.Ivory;

			cBand.Override.BorderStyleSummaryValue = Infragistics.Win.UIElementBorderStyle.Solid; 
			cBand.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
			cBand.Override.SummaryFooterAppearance.BackColor = Color.White;
			cBand.Override.SummaryFooterCaptionAppearance.BackColor = Color.White;
			cBand.SummaryFooterCaption = "Summary";		
		}
	
		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			// The print selection uses only the ship call; the crane operator and date filters are
			// not applied to the report.
			string tempq = " WHERE (i.SCN='"+txtSCN.Text.Replace("'", "''")+"')";
			if(nWicMode==0)
			{
				// The check query returns false on failure, and the message from sql.GetErrorMsg
				// is shown instead of the report.
				if(sql.OpenWicCheckPrintList2(tempq, txtSCN.Text))
					rptObj.callReport("WICCraneIMP",false, this, ref sql.dsUser);
				else
					MessageBox.Show(sql.GetErrorMsg);
			}
			else
			{
				if(sql.OpenWicCheckPrintList3(tempq, txtSCN.Text))
					rptObj.callReport("WICCraneEXP",false, this, ref sql.dsUser);
				else
					MessageBox.Show(sql.GetErrorMsg);
			}
		}

		/// <summary>
		/// Date pickers are editable only while the date filter is ticked, matching the check in
		/// btnFilter_Click.
		/// </summary>
		private void chkDate_CheckedChanged(object sender, System.EventArgs e)
		{
			dPickFr.Enabled =chkDate.Checked;
			dPickTo.Enabled =chkDate.Checked;
		}

		private void hdrRestowY_Click(object sender, System.EventArgs e)
		{
		
		}

		private void hdrRestowB_Click(object sender, System.EventArgs e)
		{
		
		}

		private void hdrRestowBV_Click(object sender, System.EventArgs e)
		{
		
		}

		private void hdrUnPick_Click(object sender, System.EventArgs e)
		{
		
		}

		private void hdrPicked_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Recurses through nested containers and blanks each control whose runtime type name is
		/// exactly "TextBox". It then focuses the ship call box and unticks the date filter, which
		/// disables the pickers through chkDate_CheckedChanged.
		/// </summary>
		private void InitialControlVal(Control ctrl)
		{
			foreach(Control c in ctrl.Controls)
			{
				if(c.HasChildren)
					InitialControlVal(c);

				switch(c.GetType().Name)
				{
					case "TextBox":
						c.Text = "";
						break;
				}
			}
			txtSCN.Focus();
			chkDate.Checked =false;
		}
	}
}
