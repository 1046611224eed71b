/*
 * Windows Forms screen that takes a ship call number (SCN) and prints a berth performance report
 * for each work berth sheet row stored under it. The lookup button fills the SCN box, the vessel
 * name label and a hidden arrival box from a list picker. Print checks the user's print right,
 * loads the sheet rows for the SCN, and for each row builds filters for that row's shift window
 * and loads the berth, vessel and delay data, then calls the report. Load passes the inquiry
 * connection to the reference helper and copies User to the report object, so User must be
 * assigned before the form loads.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using System.Data;
using SolvoRio.SyriTia.Sql;
using SolvoRio.SyriTia.Report;
using SolvoRio.SyriTia.Utilities;
using SolvoRio.MSSqlConnect;
using SolvoRio.AccessRight.Access;



namespace SolvoRio.SyriTia.Inquiry
{
	/// <summary>
	/// Working berth sheet inquiry and report printing.
	/// </summary>
	public class BerthPerformInq : System.Windows.Forms.Form
	{
        public decimal num;
        public decimal time;
        public decimal realm;
        public decimal testtime;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtSCN;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnLookSCN;
        private System.Windows.Forms.Label lbVesselName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker ddatefrom;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox chk1;
        private System.Windows.Forms.ComboBox cboshift;
        private System.Windows.Forms.DateTimePicker ddateto;
        private System.Windows.Forms.TextBox txtata;
        /// <summary>
        /// Read only by btnPrint_Click, where only a Print value of 1 allows printing.
        /// </summary>
        public AccessRights right = new AccessRights();
        /// <summary>
        /// Shared query helper; btnPrint_Click reads its dsChk and dsUser datasets, and LookUpFrm1
        /// fills dsUser for the SCN list.
        /// </summary>
        public InquirySql sql = new InquirySql();
        private SolvoRio.SyriTia.Sql.RefTableSql refsql = new SolvoRio.SyriTia.Sql.RefTableSql();
        private SolvoRio.SyriTia.Report.reportUtil rptObj = new reportUtil();
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        public string User = "";
        public System.Data.DataRow newRow = null;
        public BerthPerformInq()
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtata = new System.Windows.Forms.TextBox();
            this.ddateto = new System.Windows.Forms.DateTimePicker();
            this.cboshift = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.chk1 = new System.Windows.Forms.CheckBox();
            this.ddatefrom = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.btnLookSCN = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.lbVesselName = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtSCN = new System.Windows.Forms.TextBox();
            this.btnPrint = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label39 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.Ivory;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.txtata);
            this.panel1.Controls.Add(this.ddateto);
            this.panel1.Controls.Add(this.cboshift);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.chk1);
            this.panel1.Controls.Add(this.ddatefrom);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.btnLookSCN);
            this.panel1.Controls.Add(this.btnExit);
            this.panel1.Controls.Add(this.lbVesselName);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.txtSCN);
            this.panel1.Controls.Add(this.btnPrint);
            this.panel1.Location = new System.Drawing.Point(8, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(538, 106);
            this.panel1.TabIndex = 36;
            // 
            // txtata
            // 
            this.txtata.Location = new System.Drawing.Point(508, 52);
            this.txtata.Name = "txtata";
            this.txtata.Size = new System.Drawing.Size(18, 20);
            this.txtata.TabIndex = 125;
            this.txtata.Text = "";
            this.txtata.Visible = false;
            // 
            // ddateto
            // 
            this.ddateto.CustomFormat = "dd/MM/yyyy";
            this.ddateto.Enabled = false;
            this.ddateto.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.ddateto.Location = new System.Drawing.Point(248, 74);
            this.ddateto.Name = "ddateto";
            this.ddateto.Size = new System.Drawing.Size(124, 20);
            this.ddateto.TabIndex = 124;
            this.ddateto.Visible = false;
            // 
            // cboshift
            // 
            this.cboshift.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboshift.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.cboshift.Location = new System.Drawing.Point(98, 50);
            this.cboshift.Name = "cboshift";
            this.cboshift.Size = new System.Drawing.Size(121, 21);
            this.cboshift.TabIndex = 123;
            this.cboshift.Visible = false;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(216, 76);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(24, 20);
            this.label4.TabIndex = 122;
            this.label4.Text = "To";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label4.Visible = false;
            // 
            // chk1
            // 
            this.chk1.Checked = true;
            this.chk1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk1.Location = new System.Drawing.Point(10, 76);
            this.chk1.Name = "chk1";
            this.chk1.Size = new System.Drawing.Size(84, 18);
            this.chk1.TabIndex = 121;
            this.chk1.Text = "Date";
            this.chk1.Visible = false;
            // 
            // ddatefrom
            // 
            this.ddatefrom.CustomFormat = "dd/MM/yyyy";
            this.ddatefrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.ddatefrom.Location = new System.Drawing.Point(100, 74);
            this.ddatefrom.Name = "ddatefrom";
            this.ddatefrom.Size = new System.Drawing.Size(112, 20);
            this.ddatefrom.TabIndex = 120;
            this.ddatefrom.Visible = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 16);
            this.label1.TabIndex = 118;
            this.label1.Text = "Shift";
            this.label1.Visible = false;
            // 
            // btnLookSCN
            // 
            this.btnLookSCN.BackColor = System.Drawing.Color.CadetBlue;
            this.btnLookSCN.Location = new System.Drawing.Point(220, 8);
            this.btnLookSCN.Name = "btnLookSCN";
            this.btnLookSCN.Size = new System.Drawing.Size(28, 20);
            this.btnLookSCN.TabIndex = 117;
            this.btnLookSCN.Click += new System.EventHandler(this.btnLookSCN_Click);
            // 
            // btnExit
            // 
            this.btnExit.BackColor = System.Drawing.Color.Maroon;
            this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExit.ForeColor = System.Drawing.Color.White;
            this.btnExit.Location = new System.Drawing.Point(376, 6);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(74, 30);
            this.btnExit.TabIndex = 113;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // lbVesselName
            // 
            this.lbVesselName.ForeColor = System.Drawing.Color.Navy;
            this.lbVesselName.Location = new System.Drawing.Point(12, 32);
            this.lbVesselName.Name = "lbVesselName";
            this.lbVesselName.Size = new System.Drawing.Size(258, 16);
            this.lbVesselName.TabIndex = 47;
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label2.Location = new System.Drawing.Point(12, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 16);
            this.label2.TabIndex = 42;
            this.label2.Text = "Ship Call No";
            // 
            // txtSCN
            // 
            this.txtSCN.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtSCN.ForeColor = System.Drawing.Color.Maroon;
            this.txtSCN.Location = new System.Drawing.Point(96, 8);
            this.txtSCN.MaxLength = 10;
            this.txtSCN.Name = "txtSCN";
            this.txtSCN.Size = new System.Drawing.Size(120, 20);
            this.txtSCN.TabIndex = 1;
            this.txtSCN.Text = "";
            // 
            // btnPrint
            // 
            this.btnPrint.BackColor = System.Drawing.Color.White;
            this.btnPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrint.ForeColor = System.Drawing.Color.Maroon;
            this.btnPrint.Location = new System.Drawing.Point(288, 6);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(74, 30);
            this.btnPrint.TabIndex = 115;
            this.btnPrint.Text = "Print";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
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
            this.panel2.Size = new System.Drawing.Size(554, 130);
            this.panel2.TabIndex = 37;
            // 
            // label39
            // 
            this.label39.BackColor = System.Drawing.Color.CadetBlue;
            this.label39.Dock = System.Windows.Forms.DockStyle.Top;
            this.label39.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label39.ForeColor = System.Drawing.Color.White;
            this.label39.Location = new System.Drawing.Point(0, 0);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(566, 26);
            this.label39.TabIndex = 38;
            this.label39.Text = "Working Berth Sheet";
            // 
            // BerthPerformInq
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(566, 168);
            this.Controls.Add(this.label39);
            this.Controls.Add(this.panel2);
            this.Name = "BerthPerformInq";
            this.Text = "Working Berth Sheet";
            this.Load += new System.EventHandler(this.BerthPerformInq_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        private void BerthPerformInq_Load(object sender, System.EventArgs e)
        {
            // Gives the reference helper the inquiry helper's connection, which LookUpFrm's ship
            // lookup then queries through.
            refsql.SetConnection = sql.GetConnection;
            rptObj.sUserName_p = User;

            // Index 1 of the hidden shift list holds the item "1".
            cboshift.SelectedIndex = 1;
        }

        private void dbGrid_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {

        }

        /// <summary>
        /// Handles only option 3; any other option opens an empty lookup and ignores the selection.
        /// </summary>
        private void LookUpFrm(int nOption)
        {
            LookUpFrm LookUp = new LookUpFrm();
            switch (nOption)
            {
                case 3:     // look up SCN
                    refsql.OpenShipFile(LookUp.ds);
                    break;
            }

            LookUp.ShowDialog(this);

            if (LookUp.bSelected)
            {
                switch (nOption)
                {
                    case 3:     // set SCN
                        txtSCN.Text = LookUp.GetCode;
                        lbVesselName.Text = LookUp.GetName;
                        break;
                }
            }
            LookUp.Dispose();
        }

        private void btnLookSCN_Click(object sender, System.EventArgs e)
        {
            // Uses the list picker, which also fills the hidden txtata box.
            LookUpFrm1(3);
        }

        private void btnExit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Doubles each single quote so the value fits inside a quoted SQL literal, for example
        /// O'BRIEN becomes O''BRIEN; null gives an empty string.
        /// </summary>
        private static string SqlQuote(string value)
        {
            if (value == null)
                return "";
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Builds a WHERE clause from the row's SCN, shift and start time and loads berth
        /// performance data with it; returns true only when that load succeeds, and false after a
        /// message when the SCN box is empty or the load fails.
        /// </summary>
        private bool Filtering(string sscn, string sshift, DateTime dtstime)
        {
            
            string cFlts = "";
            bool bChk = false;
            

            if (txtSCN.Text.Equals(""))
            {
                MessageBox.Show("Please select a valid SCN no.");
                return bChk;
            }
            // txtSCN is non-empty by this point, so " Where " is always set here.
            if (txtSCN.Text.Trim() != "" || chk1.Checked || cboshift.Text.Trim() != "")
                cFlts = " Where ";
            if (txtSCN.Text != "")
                cFlts = cFlts + " h.scn='" + SqlQuote(sscn.Trim()) + "' and";
            if( sshift != "")
                cFlts = cFlts + " h.workshift = '" + SqlQuote(sshift.Trim()) + "' and";
            // Shift windows on the row's date: 1 is 08:00 to 16:00, 2 is 16:00 to 23:59:59, 3 is
            // 00:00 to 08:00; any other shift adds only the workshift test.
            if (sshift == "1")
                cFlts = cFlts + " h.startime >= '" + dtstime.ToString("MM/dd/yyyy") + " 08:00:00'AND h.startime <='" + dtstime.ToString("MM/dd/yyyy") + " 16:00:00' and";
            if (sshift == "2")
                cFlts = cFlts + " h.startime >= '" + dtstime.ToString("MM/dd/yyyy") + " 16:00:00'AND h.startime <='" + dtstime.ToString("MM/dd/yyyy") + " 23:59:59' and";
            if (sshift == "3")
                cFlts = cFlts + " h.startime >= '" + dtstime.ToString("MM/dd/yyyy") + " 00:00:00'AND h.startime <='" + dtstime.ToString("MM/dd/yyyy") + " 08:00:00' and";

            // Each clause ends in " and"; dropping the last four characters removes the final one,
            // so " Where  h.scn='A1' and" becomes " Where  h.scn='A1'".
            if (cFlts.Trim() != "")
                cFlts = cFlts.Substring(0, cFlts.Length - 4);

            if (!sql.OpenBerthPerForm(cFlts))
                MessageBox.Show(sql.GetErrorMsg);
            else
                bChk = true;
            return bChk;
        }

        private void btnPrint_Click(object sender, System.EventArgs e)
        {
          
            if (right.Print != 1)
            {
                MessageBox.Show("Access Denied...");
                return;
            }
            sql.OpenWorkBerthSheet(" WHERE scn='" + SqlQuote(txtSCN.Text) + "' ");

            // One report is produced per sheet row, so an SCN with three shift rows prints three
            // reports.
            if (sql.dsChk.Tables["WORKBERTHSHEET"].Rows.Count > 0)
            {
                foreach (DataRow row in sql.dsChk.Tables["WORKBERTHSHEET"].Rows)
                {
                    String sscn = row["scn"].ToString();
                    String sshift = row["workshift"].ToString();
                    DateTime dtstime = Convert.ToDateTime(row["stime"]);

                    // A failed filter ends the whole print run, including rows not yet reached.
                    if (Filtering(sscn, sshift, dtstime) == false)
                        return;

                    // Vessel data is selected by the SCN typed in the box, not the row's SCN.
                    sql.OpenVesselBerthPerForm("WHERE Internal_SCN='" + SqlQuote(txtSCN.Text) + "'");

                    // Delay rows are limited to the same time window used in Filtering; no delay
                    // query runs for other shift values.
                    if (sshift == "1")
                        sql.Openwicdelay("where w.scn = '" + SqlQuote(sscn) + "' and w.starttime >='" + dtstime.ToString("MM/dd/yyyy") + " 08:00:00' and w.starttime<='" + dtstime.ToString("MM/dd/yyyy") + " 16:00:00'");
                    else if (sshift == "2")
                        sql.Openwicdelay("Where w.scn = '" + SqlQuote(sscn) + "' and w.starttime >= '" + dtstime.ToString("MM/dd/yyyy") + " 16:00:00' AND w.starttime <='" + dtstime.ToString("MM/dd/yyyy") + " 23:59:59'");
                    else if (sshift == "3")
                        sql.Openwicdelay("Where w.scn = '" + SqlQuote(sscn) + "' and w.starttime >= '" + dtstime.ToString("MM/dd/yyyy") + " 00:00:00' AND w.starttime <='" + dtstime.ToString("MM/dd/yyyy") + " 08:00:00'");

                    // If the user dataset has no tables, printing stops for this and all later
                    // rows.
                    if (sql.dsUser.Tables.Count == 0)
                        return;
                    else
                    {
                        // The report gets the date as dd/MM/yyyy and the raw shift value alongside
                        // the loaded dataset.
                        rptObj.time = dtstime.ToString("dd/MM/yyyy");
                        rptObj.shift = sshift;
                        rptObj.callReport("BertPerfom", false, this, ref sql.dsUser);
                    }
                }
            }

                }
        /// <summary>
        /// Fills a list picker with SCN header rows and, on selection, copies SCN, vessel name and
        /// arrival into the form; any exception is shown in a message box.
        /// </summary>
        private void LookUpFrm1(int nOption)
        {
            try {
            SolvoRio.SyriTia.Utilities.LookUpFrm LookUp = new LookUpFrm();
            ra.StandardUI.frmLookup f = new ra.StandardUI.frmLookup();
            int xNum;
          switch (nOption)
            {
                case 3:
               sql.OpenWicHdr2();
               xNum = sql.dsUser.Tables["Wicdishdr2"].Rows.Count;
               f.FillList("Lookup - SCN", sql.dsUser.Tables["Wicdishdr2"], "", "scn,vsl_name,voy_no,along_site,atd,ata", "SCN,Vessel Name, Voyage no, Along site, Atd,Ata", "90,150,100,100,80", ",");
                    break;
            }
            f.ShowDialog();
            if (f.bSelect == true)
            {
                    // Indexes follow the column list passed to FillList: 0 is scn, 1 is vsl_name,
                    // 5 is ata.
                    txtSCN.Text = f.sSelected[0];
                    lbVesselName.Text = f.sSelected[1];
                    txtata.Text = f.sSelected[5];
            }
            f.Dispose();
            LookUp.Dispose();
            }
            catch (Exception ex)
            {
                   MessageBox.Show(ex.Message + ex.StackTrace);
            
            }
        }

    }
}
