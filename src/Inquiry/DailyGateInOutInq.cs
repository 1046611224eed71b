/*
 * Shows gate pass records for a date range and gate type (IN, OUT or both) in an Infragistics
 * grid, with a side panel of container counts and tonnage. On load the grid lists today's records
 * and a summary handler is hooked once; Filter rebuilds the same SQL condition from the date
 * pickers and type box and rebinds the grid. Print checks the print right, re-runs the query plus
 * a container summary query into the shared dataset, derives totals, then hands that dataset to
 * the report utility. The grid, the summary and the report all read from the dataset held by the
 * inquiry SQL object.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SolvoRio.SyriTia.Utilities;
using SolvoRio.SyriTia.Sql;
using SolvoRio.AccessRight.Access; 

using SolvoRio.SyriTia.Report;

#endregion

namespace SolvoRio.SyriTia.Inquiry
{
	public class DailyGateInOutInq : System.Windows.Forms.Form
	{
        /// <summary>
        /// Only the Print flag is read here; printing goes ahead only when it equals 1.
        /// </summary>
        public AccessRights right = new AccessRights();
        private Infragistics.Win.UltraWinGrid.UltraGrid dbGrid;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnFilter;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label5;

        /// <summary>
        /// Its dataset holds the "GATEPASS" table bound to the grid and the "ContSum" table built
        /// for printing; the same dataset is passed by reference to the report.
        /// </summary>
        public InquirySql sql = new InquirySql();
        private RefTableSql refsql = new RefTableSql();
        private DelegatePrint myDelegate;

        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.DateTimePicker dCheckInTo;
        private System.Windows.Forms.DateTimePicker dCheckInFr;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label12;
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
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label hdrTonnage;
        private System.Windows.Forms.Label lblPrintInProcess;
        private System.Windows.Forms.ComboBox cmbType;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Raises OnSummary with the counts shown in the summary panel; the handler is attached
        /// once, in the Load event.
        /// </summary>
        internal UtraSummary summ = new UtraSummary();

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// One report object is kept for the form's lifetime and reused on every print.
        /// </summary>
        private reportUtil rptObj = new reportUtil(); 

		public DailyGateInOutInq()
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
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            this.dbGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblPrintInProcess = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label12 = new System.Windows.Forms.Label();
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
            this.label13 = new System.Windows.Forms.Label();
            this.hdrTonnage = new System.Windows.Forms.Label();
            this.btnPrint = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dCheckInTo = new System.Windows.Forms.DateTimePicker();
            this.dCheckInFr = new System.Windows.Forms.DateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.btnFilter = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label39 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dbGrid)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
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
            appearance9.BackColor = System.Drawing.Color.Gainsboro;
            appearance9.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            appearance9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.dbGrid.DisplayLayout.CaptionAppearance = appearance9;
            appearance2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.dbGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
            this.dbGrid.DisplayLayout.GroupByBox.ShowBandLabels = Infragistics.Win.UltraWinGrid.ShowBandLabels.VisibleIfMultiBand;
            this.dbGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.dbGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.dbGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.dbGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;
            this.dbGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
            this.dbGrid.DisplayLayout.Override.BorderStyleRowSelector = Infragistics.Win.UIElementBorderStyle.Solid;
            this.dbGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            appearance3.BackColor = System.Drawing.Color.Gainsboro;
            appearance3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.dbGrid.DisplayLayout.Override.HeaderAppearance = appearance3;
            this.dbGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            appearance4.BackColor = System.Drawing.Color.LightGreen;
            this.dbGrid.DisplayLayout.Override.RowAlternateAppearance = appearance4;
            appearance5.BackColor = System.Drawing.Color.White;
            this.dbGrid.DisplayLayout.Override.RowAppearance = appearance5;
            this.dbGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            appearance8.BackColor = System.Drawing.Color.Ivory;
            this.dbGrid.DisplayLayout.Override.SummaryFooterAppearance = appearance8;
            this.dbGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.dbGrid.Location = new System.Drawing.Point(6, 184);
            this.dbGrid.Name = "dbGrid";
            this.dbGrid.Size = new System.Drawing.Size(666, 279);
            this.dbGrid.TabIndex = 5;
            this.dbGrid.Text = "Listing";
            this.dbGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.dbGrid_InitializeLayout);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.LightYellow;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.lblPrintInProcess);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.btnPrint);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.btnFilter);
            this.panel1.Controls.Add(this.btnExit);
            this.panel1.Location = new System.Drawing.Point(8, 6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(647, 136);
            this.panel1.TabIndex = 36;
            // 
            // lblPrintInProcess
            // 
            this.lblPrintInProcess.ForeColor = System.Drawing.Color.Red;
            this.lblPrintInProcess.Location = new System.Drawing.Point(10, 114);
            this.lblPrintInProcess.Name = "lblPrintInProcess";
            this.lblPrintInProcess.Size = new System.Drawing.Size(408, 18);
            this.lblPrintInProcess.TabIndex = 142;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.LightYellow;
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.label12);
            this.panel4.Controls.Add(this.label34);
            this.panel4.Controls.Add(this.hdrMT);
            this.panel4.Controls.Add(this.label30);
            this.panel4.Controls.Add(this.label31);
            this.panel4.Controls.Add(this.hdrLCL);
            this.panel4.Controls.Add(this.hdrFCL);
            this.panel4.Controls.Add(this.label28);
            this.panel4.Controls.Add(this.hdrTtl);
            this.panel4.Controls.Add(this.label27);
            this.panel4.Controls.Add(this.label26);
            this.panel4.Controls.Add(this.label25);
            this.panel4.Controls.Add(this.hdr45);
            this.panel4.Controls.Add(this.hdr40);
            this.panel4.Controls.Add(this.hdr20);
            this.panel4.Controls.Add(this.label13);
            this.panel4.Controls.Add(this.hdrTonnage);
            this.panel4.Location = new System.Drawing.Point(457, 7);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(181, 120);
            this.panel4.TabIndex = 141;
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.PowderBlue;
            this.label12.Dock = System.Windows.Forms.DockStyle.Top;
            this.label12.ForeColor = System.Drawing.Color.Navy;
            this.label12.Location = new System.Drawing.Point(0, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(179, 17);
            this.label12.TabIndex = 98;
            this.label12.Text = "Summary";
            // 
            // label34
            // 
            this.label34.BackColor = System.Drawing.Color.LightYellow;
            this.label34.ForeColor = System.Drawing.Color.Navy;
            this.label34.Location = new System.Drawing.Point(88, 68);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(30, 20);
            this.label34.TabIndex = 95;
            this.label34.Text = "MT";
            // 
            // hdrMT
            // 
            this.hdrMT.BackColor = System.Drawing.Color.AliceBlue;
            this.hdrMT.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.hdrMT.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.hdrMT.ForeColor = System.Drawing.Color.Maroon;
            this.hdrMT.Location = new System.Drawing.Point(120, 68);
            this.hdrMT.Name = "hdrMT";
            this.hdrMT.Size = new System.Drawing.Size(44, 20);
            this.hdrMT.TabIndex = 94;
            // 
            // label30
            // 
            this.label30.BackColor = System.Drawing.Color.LightYellow;
            this.label30.ForeColor = System.Drawing.Color.Navy;
            this.label30.Location = new System.Drawing.Point(88, 45);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(30, 21);
            this.label30.TabIndex = 93;
            this.label30.Text = "LCL";
            // 
            // label31
            // 
            this.label31.BackColor = System.Drawing.Color.LightYellow;
            this.label31.ForeColor = System.Drawing.Color.Navy;
            this.label31.Location = new System.Drawing.Point(88, 24);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(30, 20);
            this.label31.TabIndex = 92;
            this.label31.Text = "FCL";
            // 
            // hdrLCL
            // 
            this.hdrLCL.BackColor = System.Drawing.Color.AliceBlue;
            this.hdrLCL.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.hdrLCL.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.hdrLCL.ForeColor = System.Drawing.Color.Maroon;
            this.hdrLCL.Location = new System.Drawing.Point(120, 45);
            this.hdrLCL.Name = "hdrLCL";
            this.hdrLCL.Size = new System.Drawing.Size(44, 21);
            this.hdrLCL.TabIndex = 91;
            // 
            // hdrFCL
            // 
            this.hdrFCL.BackColor = System.Drawing.Color.AliceBlue;
            this.hdrFCL.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.hdrFCL.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.hdrFCL.ForeColor = System.Drawing.Color.Maroon;
            this.hdrFCL.Location = new System.Drawing.Point(120, 24);
            this.hdrFCL.Name = "hdrFCL";
            this.hdrFCL.Size = new System.Drawing.Size(44, 20);
            this.hdrFCL.TabIndex = 90;
            // 
            // label28
            // 
            this.label28.BackColor = System.Drawing.Color.LightYellow;
            this.label28.ForeColor = System.Drawing.Color.Navy;
            this.label28.Location = new System.Drawing.Point(3, 90);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(35, 20);
            this.label28.TabIndex = 89;
            this.label28.Text = "Total";
            // 
            // hdrTtl
            // 
            this.hdrTtl.BackColor = System.Drawing.Color.AliceBlue;
            this.hdrTtl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.hdrTtl.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.hdrTtl.ForeColor = System.Drawing.Color.Maroon;
            this.hdrTtl.Location = new System.Drawing.Point(40, 90);
            this.hdrTtl.Name = "hdrTtl";
            this.hdrTtl.Size = new System.Drawing.Size(45, 20);
            this.hdrTtl.TabIndex = 88;
            // 
            // label27
            // 
            this.label27.BackColor = System.Drawing.Color.LightYellow;
            this.label27.ForeColor = System.Drawing.Color.Navy;
            this.label27.Location = new System.Drawing.Point(3, 68);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(35, 20);
            this.label27.TabIndex = 87;
            this.label27.Text = "45 \"";
            // 
            // label26
            // 
            this.label26.BackColor = System.Drawing.Color.LightYellow;
            this.label26.ForeColor = System.Drawing.Color.Navy;
            this.label26.Location = new System.Drawing.Point(3, 45);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(35, 21);
            this.label26.TabIndex = 86;
            this.label26.Text = "40 \"";
            // 
            // label25
            // 
            this.label25.BackColor = System.Drawing.Color.LightYellow;
            this.label25.ForeColor = System.Drawing.Color.Navy;
            this.label25.Location = new System.Drawing.Point(3, 24);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(35, 20);
            this.label25.TabIndex = 85;
            this.label25.Text = "20 \"";
            // 
            // hdr45
            // 
            this.hdr45.BackColor = System.Drawing.Color.AliceBlue;
            this.hdr45.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.hdr45.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.hdr45.ForeColor = System.Drawing.Color.Maroon;
            this.hdr45.Location = new System.Drawing.Point(40, 68);
            this.hdr45.Name = "hdr45";
            this.hdr45.Size = new System.Drawing.Size(45, 20);
            this.hdr45.TabIndex = 84;
            // 
            // hdr40
            // 
            this.hdr40.BackColor = System.Drawing.Color.AliceBlue;
            this.hdr40.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.hdr40.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.hdr40.ForeColor = System.Drawing.Color.Maroon;
            this.hdr40.Location = new System.Drawing.Point(40, 45);
            this.hdr40.Name = "hdr40";
            this.hdr40.Size = new System.Drawing.Size(45, 21);
            this.hdr40.TabIndex = 83;
            // 
            // hdr20
            // 
            this.hdr20.BackColor = System.Drawing.Color.AliceBlue;
            this.hdr20.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.hdr20.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.hdr20.ForeColor = System.Drawing.Color.Maroon;
            this.hdr20.Location = new System.Drawing.Point(40, 24);
            this.hdr20.Name = "hdr20";
            this.hdr20.Size = new System.Drawing.Size(45, 20);
            this.hdr20.TabIndex = 82;
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.Color.LightYellow;
            this.label13.ForeColor = System.Drawing.Color.Navy;
            this.label13.Location = new System.Drawing.Point(86, 90);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(32, 20);
            this.label13.TabIndex = 62;
            this.label13.Text = "MTon";
            // 
            // hdrTonnage
            // 
            this.hdrTonnage.BackColor = System.Drawing.Color.AliceBlue;
            this.hdrTonnage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.hdrTonnage.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.hdrTonnage.ForeColor = System.Drawing.Color.Maroon;
            this.hdrTonnage.Location = new System.Drawing.Point(120, 90);
            this.hdrTonnage.Name = "hdrTonnage";
            this.hdrTonnage.Size = new System.Drawing.Size(57, 20);
            this.hdrTonnage.TabIndex = 60;
            // 
            // btnPrint
            // 
            this.btnPrint.BackColor = System.Drawing.Color.White;
            this.btnPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrint.ForeColor = System.Drawing.Color.Maroon;
            this.btnPrint.Location = new System.Drawing.Point(378, 36);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(74, 22);
            this.btnPrint.TabIndex = 130;
            this.btnPrint.Text = "Print";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Ivory;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.cmbType);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.dCheckInTo);
            this.panel3.Controls.Add(this.dCheckInFr);
            this.panel3.Controls.Add(this.label5);
            this.panel3.Location = new System.Drawing.Point(7, 6);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(367, 72);
            this.panel3.TabIndex = 125;
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label2.Location = new System.Drawing.Point(16, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(113, 16);
            this.label2.TabIndex = 121;
            this.label2.Text = "Type";
            // 
            // cmbType
            // 
            this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbType.Items.AddRange(new object[] {
            "ALL",
            "IN",
            "OUT"});
            this.cmbType.Location = new System.Drawing.Point(134, 40);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(94, 21);
            this.cmbType.TabIndex = 120;
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label1.Location = new System.Drawing.Point(15, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 16);
            this.label1.TabIndex = 119;
            this.label1.Text = "Gate Pass Date From";
            // 
            // dCheckInTo
            // 
            this.dCheckInTo.CustomFormat = "dd/MM/yyyy";
            this.dCheckInTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dCheckInTo.Location = new System.Drawing.Point(258, 12);
            this.dCheckInTo.Name = "dCheckInTo";
            this.dCheckInTo.Size = new System.Drawing.Size(94, 20);
            this.dCheckInTo.TabIndex = 52;
            // 
            // dCheckInFr
            // 
            this.dCheckInFr.CustomFormat = "dd/MM/yyyy";
            this.dCheckInFr.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dCheckInFr.Location = new System.Drawing.Point(134, 12);
            this.dCheckInFr.Name = "dCheckInFr";
            this.dCheckInFr.Size = new System.Drawing.Size(94, 20);
            this.dCheckInFr.TabIndex = 51;
            // 
            // label5
            // 
            this.label5.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label5.Location = new System.Drawing.Point(232, 14);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(22, 16);
            this.label5.TabIndex = 118;
            this.label5.Text = "To";
            // 
            // btnFilter
            // 
            this.btnFilter.BackColor = System.Drawing.Color.White;
            this.btnFilter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFilter.ForeColor = System.Drawing.Color.Maroon;
            this.btnFilter.Location = new System.Drawing.Point(378, 7);
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Size = new System.Drawing.Size(74, 24);
            this.btnFilter.TabIndex = 114;
            this.btnFilter.Text = "Filter";
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // btnExit
            // 
            this.btnExit.BackColor = System.Drawing.Color.Maroon;
            this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExit.ForeColor = System.Drawing.Color.White;
            this.btnExit.Location = new System.Drawing.Point(378, 64);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(74, 22);
            this.btnExit.TabIndex = 113;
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
            this.panel2.Size = new System.Drawing.Size(664, 148);
            this.panel2.TabIndex = 37;
            // 
            // label39
            // 
            this.label39.BackColor = System.Drawing.Color.CadetBlue;
            this.label39.Dock = System.Windows.Forms.DockStyle.Top;
            this.label39.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label39.ForeColor = System.Drawing.Color.White;
            this.label39.Location = new System.Drawing.Point(0, 0);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(678, 26);
            this.label39.TabIndex = 38;
            this.label39.Text = "Daily Gate Pass Listing";
            // 
            // DailyGateInOutInq
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(678, 470);
            this.Controls.Add(this.label39);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.dbGrid);
            this.Name = "DailyGateInOutInq";
            this.Text = "Gate In/Out";
            this.Load += new System.EventHandler(this.GateInOutInq_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dbGrid)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		#region EVENT/CONTROLS PROCEDURE
        /// <summary>
        /// Sets up the connection, defaults the type to ALL and loads today's records before the
        /// user has chosen any filter.
        /// </summary>
        private void GateInOutInq_Load(object sender, System.EventArgs e)
        {
            // The reference-table SQL object works over the same connection as the inquiry SQL
            // object.
            refsql.SetConnection = sql.GetConnection;
            
            DateTime dt = System.DateTime.Now;
            DateTime dt1 = System.DateTime.Now.AddDays(1);
            cmbType.Text = "ALL";
            // Covers today from midnight up to, but not including, tomorrow's midnight, for both
            // gate types.
            string sqlStmt = "  AND (g.checkinOn >= '" + dt.ToString("dd/MMM/yyyy") + " 00:00:00' AND g.checkinOn < '" + dt1.ToString("dd/MMM/yyyy") + " 00:00:00') And g.gateType in ('IN','OUT') ";

            if (sql.OpenDailyGateInOutTable(sqlStmt))
            {
                dbGrid.DataSource = sql.dsUser.Tables["GATEPASS"];
                dbGrid.DataBind();
                // Attached only here, so the panel keeps the same handler across later filters.
                summ.OnSummary += new GridSummary(OnSummary);
                InfraCellValueUtil.DbGridSummaryCustom(dbGrid, summ, "ContainerNo", "Container");
            }
            else MessageBox.Show(sql.GetErrorMsg);

            dbGrid.CreationFilter = new RowSummaryTopcreationFilter();

           
        }
        /// <summary>
        /// Captions are set by column position, so the GATEPASS table must return at least eight
        /// columns in this order.
        /// </summary>
        private void dbGrid_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            dbGrid.DisplayLayout.Bands[0].Columns[0].Header.Caption = "Date";
            dbGrid.DisplayLayout.Bands[0].Columns[1].Header.Caption = "Type";
            dbGrid.DisplayLayout.Bands[0].Columns[2].Header.Caption = "Container";
            dbGrid.DisplayLayout.Bands[0].Columns[3].Header.Caption = "Status";
            dbGrid.DisplayLayout.Bands[0].Columns[4].Header.Caption = "Size";
            dbGrid.DisplayLayout.Bands[0].Columns[5].Header.Caption = "Location";
            dbGrid.DisplayLayout.Bands[0].Columns[6].Header.Caption = "EIR/GatePass";
            dbGrid.DisplayLayout.Bands[0].Columns[7].Header.Caption = "Haulier";
            // Hides the caption row of the summary footer so only the summary values show.
            e.Layout.Override.SummaryFooterCaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            // Every band, not only the first, gets two-line column headers.
            for (int i = 0; i < e.Layout.Bands.Count; i++)
            {
                e.Layout.Bands[i].ColHeaderLines = 2;
            }
        }
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            Close();
        }
        private void btnFilter_Click(object sender, System.EventArgs e)
        {
            // The wait message is set before the query runs and cleared as soon as it returns.
            lblPrintInProcess.Text = "Please wait while filter in progress...... !";
            OpenTable();
            lblPrintInProcess.Text = "";


        }
        #endregion
        private void btnPrint_Click(object sender, System.EventArgs e)
        {
            // Any value other than 1 stops here with a message and nothing is queried or printed.
            if (right.Print != 1)
            {
                MessageBox.Show("Access Denied...", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            lblPrintInProcess.Text = "Printing in Progress.....";

            // Refreshes the dataset and computes the ContSum totals first, because the report
            // below reads that same dataset.
            CallRpt();
            lblPrintInProcess.Text = "";

            rptObj.RptTitle = "Daily GatePass Listing";
            rptObj.UserID = SolvoRio.SyriTia.Sql.RefTableSql.pub_Userid;
            rptObj.callReport("DailyGatePass", false, this, ref sql.dsUser);

        }
        /// <summary>
        /// Builds the filter from the pickers and type box and rebinds the grid; the text is
        /// appended after other conditions, so it starts with AND and uses the alias g.
        /// </summary>
        private void OpenTable()
        {
            string sqlStmt = "";
            if (cmbType.SelectedItem.Equals("ALL"))
            {
               // The end date is moved one day on and compared with "<", so the whole "To" day is
               // included: From 01/03 and To 05/03 gives checkinOn from 01 Mar 00:00 up to, but
               // not including, 06 Mar 00:00.
               sqlStmt = "  AND (g.checkinOn >= '" + dCheckInFr.Value.ToString("dd/MMM/yyyy") + " 00:00:00' AND g.checkinOn < '" + dCheckInTo.Value.AddDays(1).ToString("dd/MMM/yyyy") + " 00:00:00') AND (g.gateType = 'IN' OR g.gateType='OUT') ";
            }
            else
            {
                if (cmbType.SelectedItem.Equals("IN"))
                {
                    sqlStmt = "  AND (g.checkinOn >= '" + dCheckInFr.Value.ToString("dd/MMM/yyyy") + " 00:00:00' AND g.checkinOn < '" + dCheckInTo.Value.AddDays(1).ToString("dd/MMM/yyyy") + " 00:00:00') AND g.gateType = 'IN' ";
                }
                else
                {
                    if (cmbType.SelectedItem.Equals("OUT"))
                    {
                        sqlStmt = "  AND (g.checkinOn >= '" + dCheckInFr.Value.ToString("dd/MMM/yyyy") + " 00:00:00' AND g.checkinOn < '" + dCheckInTo.Value.AddDays(1).ToString("dd/MMM/yyyy") + " 00:00:00') AND g.gateType = 'OUT' ";
                    }
                }
            }
            if (sql.OpenDailyGateInOutTable(sqlStmt))
            {
                dbGrid.DataSource = sql.dsUser.Tables["GATEPASS"];
               
            }
            else MessageBox.Show(sql.GetErrorMsg);
        }
        private delegate void DelegatePrint();

        /// <summary>
        /// Builds the same date and type condition as OpenTable but without the g. alias, then
        /// loads both the gate pass table and the container summary; any exception is shown in a
        /// message box rather than passed on.
        /// </summary>
        private void CallRpt()
        {
            try
            {
                string sqlStmt = "";
                if (cmbType.SelectedItem.Equals("ALL"))
                {
                    sqlStmt = "  AND (checkinOn >= '" + dCheckInFr.Value.ToString("dd/MMM/yyyy") + " 00:00:00' AND checkinOn < '" + dCheckInTo.Value.AddDays(1).ToString("dd/MMM/yyyy") + " 00:00:00') AND (gateType = 'IN' OR gateType='OUT') ";
                }
                else
                {
                    if (cmbType.SelectedItem.Equals("IN"))
                    {
                        sqlStmt = "  AND (checkinOn >= '" + dCheckInFr.Value.ToString("dd/MMM/yyyy") + " 00:00:00' AND checkinOn < '" + dCheckInTo.Value.AddDays(1).ToString("dd/MMM/yyyy") + " 00:00:00') AND gateType = 'IN' ";
                    }
                    else
                    {
                        if (cmbType.SelectedItem.Equals("OUT"))
                        {
                            sqlStmt = "  AND (checkinOn >= '" + dCheckInFr.Value.ToString("dd/MMM/yyyy") + " 00:00:00' AND checkinOn < '" + dCheckInTo.Value.AddDays(1).ToString("dd/MMM/yyyy") + " 00:00:00') AND gateType = 'OUT' ";
                        }
                    }
                }
                if (sql.OpenDailyGateInOutTable(sqlStmt))
                {
                    // Runs only when the gate pass query succeeds, and reuses the same condition
                    // so both tables cover the same records.
                    sql.OpenContSumTable(sqlStmt);
                    CalSumCont();

                }
            }
            catch (Exception E)
            {
                MessageBox.Show(E.Message, "Error Catch at CallRpt", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// EndInvoke finishes the asynchronous call and rethrows any exception it raised, which the
        /// catch below shows.
        /// </summary>
        private void OnCallBackPrint(IAsyncResult ar)
        {
            try
            {
                myDelegate.EndInvoke(ar);

                // The callback may run off the UI thread, so the label is cleared through
                // BeginInvoke on the form.
                BeginInvoke((MethodInvoker)delegate { lblPrintInProcess.Text = ""; });
            }
            catch (Exception E)
            {
                MessageBox.Show(E.Message, "Exception Catch at OnCallBackPrint", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void OnCallBackFilter(IAsyncResult ar)
        {
            try
            {
                myDelegate.EndInvoke(ar);
                // Same pattern as the print callback: finish the call, then clear the label on the
                // UI thread.
                BeginInvoke((MethodInvoker)delegate { lblPrintInProcess.Text = ""; });
            }
            catch (Exception E)
            {
                MessageBox.Show(E.Message, "Exception Catch at OnCallBackPrint", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Adds derived columns to ContSum and fills them from the raw inbound and outbound counts
        /// for 20 and 40 sizes.
        /// </summary>
        private void CalSumCont()
        {
            // "ttl_unit" serves as the marker for all eight derived columns, so they are added
            // only once per table, even when printing is repeated.
            if (!(sql.dsUser.Tables["ContSum"].Columns.Contains("ttl_unit")))
            {
                sql.dsUser.Tables["ContSum"].Columns.Add("ttl_20", Type.GetType("System.Int32"));
                sql.dsUser.Tables["ContSum"].Columns.Add("ttl_40", Type.GetType("System.Int32"));
                sql.dsUser.Tables["ContSum"].Columns.Add("inc_unit", Type.GetType("System.Int32"));
                sql.dsUser.Tables["ContSum"].Columns.Add("out_unit", Type.GetType("System.Int32"));
                sql.dsUser.Tables["ContSum"].Columns.Add("ttl_unit", Type.GetType("System.Int32"));
                sql.dsUser.Tables["ContSum"].Columns.Add("inc_tues", Type.GetType("System.Int32"));
                sql.dsUser.Tables["ContSum"].Columns.Add("out_tues", Type.GetType("System.Int32"));
                sql.dsUser.Tables["ContSum"].Columns.Add("ttl_tues", Type.GetType("System.Int32"));

            }
            // Only the first row is filled; if the table is empty, nothing is computed.
            if (sql.dsUser.Tables["ContSum"].Rows.Count > 0)
            {
                DataRow dr = sql.dsUser.Tables["ContSum"].Rows[0];
                dr["ttl_20"] = InfraCellValueUtil.GetIntVal(dr["inc_20"]) + InfraCellValueUtil.GetIntVal(dr["out_20"]);
                dr["ttl_40"] = InfraCellValueUtil.GetIntVal(dr["inc_40"]) + InfraCellValueUtil.GetIntVal(dr["out_40"]);
                dr["inc_unit"] = InfraCellValueUtil.GetIntVal(dr["inc_20"]) + InfraCellValueUtil.GetIntVal(dr["inc_40"]);
                dr["out_unit"] = InfraCellValueUtil.GetIntVal(dr["out_20"]) + InfraCellValueUtil.GetIntVal(dr["out_40"]);
                // Reads the inc_unit and out_unit values just written above, so those two lines
                // must run first.
                dr["ttl_unit"] = InfraCellValueUtil.GetIntVal(dr["inc_unit"]) + InfraCellValueUtil.GetIntVal(dr["out_unit"]);
                // A 40 counts as two units and a 20 as one; with inc_20 = 3 and inc_40 = 2,
                // inc_unit is 5 and inc_tues is 7.
                dr["inc_tues"] = InfraCellValueUtil.GetIntVal(dr["inc_40"]) * 2 + InfraCellValueUtil.GetIntVal(dr["inc_20"]);
                dr["out_tues"] = InfraCellValueUtil.GetIntVal(dr["out_40"]) * 2 + InfraCellValueUtil.GetIntVal(dr["out_20"]);
                dr["ttl_tues"] = InfraCellValueUtil.GetIntVal(dr["inc_tues"]) + InfraCellValueUtil.GetIntVal(dr["out_tues"]);
            }
        }

        /// <summary>
        /// Copies each count from the summary value into its label in the panel; the total label
        /// shows the overall count.
        /// </summary>
        private void OnSummary(GridSummaryValue summ)
        {
            this.hdr20.Text = summ.n20.ToString();
            hdr40.Text = summ.n40.ToString();
            hdr45.Text = summ.n45.ToString();
            hdrFCL.Text = summ.nFCL.ToString();
            hdrLCL.Text = summ.nLCL.ToString();
            hdrMT.Text = summ.nMT.ToString();
            hdrTtl.Text = summ.count.ToString();
            hdrTonnage.Text = summ.nTonnage.ToString();
        }
	}
}
