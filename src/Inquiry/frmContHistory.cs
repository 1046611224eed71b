/*
 * Shows the history of one container cycle. On load it asks the shared InquirySql object to fill
 * three tables keyed by cycleno. It binds the activity table to the grid, then copies the first
 * row of the container and vessel detail tables into read-only labels. The Print button passes the
 * same dataset to the report helper, so the report sees whatever the load step filled. A failed
 * query shows its error message, and the remaining load steps still run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using Infragistics.Win.UltraWinGrid; 
using SolvoRio.SyriTia;
using SolvoRio.SyriTia.Report;
using SolvoRio.SyriTia.Utilities;

namespace SolvoRio.SyriTia.Inquiry
{
	/// <summary>
	/// Read-only inquiry form; nothing in it writes back to the database, and the grid disallows
	/// update and delete.
	/// </summary>
	public class ContActivityListFrm : System.Windows.Forms.Form
	{
        private Infragistics.Win.UltraWinGrid.UltraGrid dbGrid;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbVesselIn;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lbSAIn;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbATAIn;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lbATDIn;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lbATDOut;
        private System.Windows.Forms.Label lbATAOut;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lbSAOut;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lbVesselOut;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label lbContAgent;
        private System.Windows.Forms.Label lbType;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label lbSize;
        private System.Windows.Forms.Label lbHeight;
        private System.Windows.Forms.Label lbWidth;
        private System.Windows.Forms.Label lbOperator;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label lbSCNIn;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label lbContainerNo;
        private System.Windows.Forms.Label lbContAgentOut;
        private System.Windows.Forms.Label lbStatusOut;
        private System.Windows.Forms.Label lbStatusIN;
        private System.Windows.Forms.Label lbDateOut;
        private System.Windows.Forms.Label lbDateIn;
        private System.Windows.Forms.Label lbSCNOut;
        private System.Windows.Forms.Button button1;
        /// <summary>
        /// Report helper used only by the Print button.
        /// </summary>
        private reportUtil rptObj = new reportUtil();

        /// <summary>
        /// Holds the query methods and the dataset dsUser. Load fills the tables ACTIVITY,
        /// CONTCYCLEDTLS and CONTCYCLEVLSDTLS in it, and the grid and the report both read from it.
        /// </summary>
        public InquirySql sql = new InquirySql();
        /// <summary>
        /// Key for every query run on load. The caller must set it before the form is shown,
        /// because Load reads it once and later changes have no effect.
        /// </summary>
        public String cycleno = "";
        private System.ComponentModel.Container components = null;

		public ContActivityListFrm()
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
				if( components != null )
					components.Dispose();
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
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.lbDateOut = new System.Windows.Forms.Label();
            this.lbDateIn = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lbStatusOut = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.lbStatusIN = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lbContAgentOut = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.lbContAgent = new System.Windows.Forms.Label();
            this.lbType = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.lbSize = new System.Windows.Forms.Label();
            this.lbHeight = new System.Windows.Forms.Label();
            this.lbWidth = new System.Windows.Forms.Label();
            this.lbContainerNo = new System.Windows.Forms.Label();
            this.lbOperator = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lbSCNOut = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lbATDOut = new System.Windows.Forms.Label();
            this.lbATAOut = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lbSAOut = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.lbVesselOut = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lbSCNIn = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lbATDIn = new System.Windows.Forms.Label();
            this.lbATAIn = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lbSAIn = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lbVesselIn = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dbGrid)).BeginInit();
            this.panel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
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
            this.dbGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.dbGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.dbGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.dbGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this.dbGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this.dbGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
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
            this.dbGrid.Location = new System.Drawing.Point(4, 330);
            this.dbGrid.Name = "dbGrid";
            this.dbGrid.Size = new System.Drawing.Size(814, 221);
            this.dbGrid.TabIndex = 6;
            this.dbGrid.Text = "Activitied Listing";
            this.dbGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.dbGrid_InitializeLayout);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.Ivory;
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Location = new System.Drawing.Point(5, 7);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(813, 316);
            this.panel1.TabIndex = 149;
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.Color.Azure;
            this.groupBox3.Controls.Add(this.groupBox5);
            this.groupBox3.Controls.Add(this.groupBox4);
            this.groupBox3.Controls.Add(this.lbType);
            this.groupBox3.Controls.Add(this.label19);
            this.groupBox3.Controls.Add(this.label20);
            this.groupBox3.Controls.Add(this.label21);
            this.groupBox3.Controls.Add(this.lbSize);
            this.groupBox3.Controls.Add(this.lbHeight);
            this.groupBox3.Controls.Add(this.lbWidth);
            this.groupBox3.Controls.Add(this.lbContainerNo);
            this.groupBox3.Controls.Add(this.lbOperator);
            this.groupBox3.Controls.Add(this.label30);
            this.groupBox3.Controls.Add(this.label31);
            this.groupBox3.Location = new System.Drawing.Point(7, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(799, 152);
            this.groupBox3.TabIndex = 136;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Container";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.button1);
            this.groupBox5.Controls.Add(this.lbDateOut);
            this.groupBox5.Controls.Add(this.lbDateIn);
            this.groupBox5.Controls.Add(this.label9);
            this.groupBox5.Controls.Add(this.lbStatusOut);
            this.groupBox5.Controls.Add(this.label12);
            this.groupBox5.Controls.Add(this.lbStatusIN);
            this.groupBox5.Location = new System.Drawing.Point(384, 74);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(406, 71);
            this.groupBox5.TabIndex = 148;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Status / Date";
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Maroon;
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(286, 32);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(90, 27);
            this.button1.TabIndex = 145;
            this.button1.Text = "Print";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // lbDateOut
            // 
            this.lbDateOut.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbDateOut.ForeColor = System.Drawing.Color.Maroon;
            this.lbDateOut.Location = new System.Drawing.Point(110, 44);
            this.lbDateOut.Name = "lbDateOut";
            this.lbDateOut.Size = new System.Drawing.Size(156, 21);
            this.lbDateOut.TabIndex = 144;
            // 
            // lbDateIn
            // 
            this.lbDateIn.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbDateIn.ForeColor = System.Drawing.Color.Maroon;
            this.lbDateIn.Location = new System.Drawing.Point(110, 21);
            this.lbDateIn.Name = "lbDateIn";
            this.lbDateIn.Size = new System.Drawing.Size(156, 21);
            this.lbDateIn.TabIndex = 143;
            // 
            // label9
            // 
            this.label9.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label9.Location = new System.Drawing.Point(12, 46);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(29, 19);
            this.label9.TabIndex = 139;
            this.label9.Text = "Out";
            // 
            // lbStatusOut
            // 
            this.lbStatusOut.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbStatusOut.ForeColor = System.Drawing.Color.Maroon;
            this.lbStatusOut.Location = new System.Drawing.Point(48, 44);
            this.lbStatusOut.Name = "lbStatusOut";
            this.lbStatusOut.Size = new System.Drawing.Size(53, 21);
            this.lbStatusOut.TabIndex = 140;
            // 
            // label12
            // 
            this.label12.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label12.Location = new System.Drawing.Point(12, 23);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(29, 19);
            this.label12.TabIndex = 135;
            this.label12.Text = "In";
            // 
            // lbStatusIN
            // 
            this.lbStatusIN.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbStatusIN.ForeColor = System.Drawing.Color.Maroon;
            this.lbStatusIN.Location = new System.Drawing.Point(48, 21);
            this.lbStatusIN.Name = "lbStatusIN";
            this.lbStatusIN.Size = new System.Drawing.Size(53, 21);
            this.lbStatusIN.TabIndex = 138;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this.lbContAgentOut);
            this.groupBox4.Controls.Add(this.label32);
            this.groupBox4.Controls.Add(this.lbContAgent);
            this.groupBox4.Location = new System.Drawing.Point(10, 74);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(362, 71);
            this.groupBox4.TabIndex = 147;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Container Agent";
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label1.Location = new System.Drawing.Point(12, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 19);
            this.label1.TabIndex = 139;
            this.label1.Text = "Out";
            // 
            // lbContAgentOut
            // 
            this.lbContAgentOut.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbContAgentOut.ForeColor = System.Drawing.Color.Maroon;
            this.lbContAgentOut.Location = new System.Drawing.Point(48, 44);
            this.lbContAgentOut.Name = "lbContAgentOut";
            this.lbContAgentOut.Size = new System.Drawing.Size(295, 21);
            this.lbContAgentOut.TabIndex = 140;
            // 
            // label32
            // 
            this.label32.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label32.Location = new System.Drawing.Point(12, 23);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(29, 19);
            this.label32.TabIndex = 135;
            this.label32.Text = "In";
            // 
            // lbContAgent
            // 
            this.lbContAgent.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbContAgent.ForeColor = System.Drawing.Color.Maroon;
            this.lbContAgent.Location = new System.Drawing.Point(48, 21);
            this.lbContAgent.Name = "lbContAgent";
            this.lbContAgent.Size = new System.Drawing.Size(295, 21);
            this.lbContAgent.TabIndex = 138;
            // 
            // lbType
            // 
            this.lbType.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbType.ForeColor = System.Drawing.Color.Maroon;
            this.lbType.Location = new System.Drawing.Point(412, 48);
            this.lbType.Name = "lbType";
            this.lbType.Size = new System.Drawing.Size(38, 21);
            this.lbType.TabIndex = 139;
            // 
            // label19
            // 
            this.label19.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label19.Location = new System.Drawing.Point(275, 28);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(41, 18);
            this.label19.TabIndex = 140;
            this.label19.Text = "Size";
            // 
            // label20
            // 
            this.label20.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label20.Location = new System.Drawing.Point(275, 51);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(41, 18);
            this.label20.TabIndex = 141;
            this.label20.Text = "Height";
            // 
            // label21
            // 
            this.label21.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label21.Location = new System.Drawing.Point(366, 28);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(41, 18);
            this.label21.TabIndex = 142;
            this.label21.Text = "Width";
            // 
            // lbSize
            // 
            this.lbSize.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbSize.ForeColor = System.Drawing.Color.Maroon;
            this.lbSize.Location = new System.Drawing.Point(320, 25);
            this.lbSize.Name = "lbSize";
            this.lbSize.Size = new System.Drawing.Size(39, 21);
            this.lbSize.TabIndex = 143;
            // 
            // lbHeight
            // 
            this.lbHeight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbHeight.ForeColor = System.Drawing.Color.Maroon;
            this.lbHeight.Location = new System.Drawing.Point(320, 48);
            this.lbHeight.Name = "lbHeight";
            this.lbHeight.Size = new System.Drawing.Size(39, 21);
            this.lbHeight.TabIndex = 144;
            // 
            // lbWidth
            // 
            this.lbWidth.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbWidth.ForeColor = System.Drawing.Color.Maroon;
            this.lbWidth.Location = new System.Drawing.Point(412, 25);
            this.lbWidth.Name = "lbWidth";
            this.lbWidth.Size = new System.Drawing.Size(38, 21);
            this.lbWidth.TabIndex = 145;
            // 
            // lbContainerNo
            // 
            this.lbContainerNo.BackColor = System.Drawing.Color.Ivory;
            this.lbContainerNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbContainerNo.ForeColor = System.Drawing.Color.DarkBlue;
            this.lbContainerNo.Location = new System.Drawing.Point(8, 28);
            this.lbContainerNo.Name = "lbContainerNo";
            this.lbContainerNo.Size = new System.Drawing.Size(260, 41);
            this.lbContainerNo.TabIndex = 146;
            this.lbContainerNo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbOperator
            // 
            this.lbOperator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbOperator.ForeColor = System.Drawing.Color.Maroon;
            this.lbOperator.Location = new System.Drawing.Point(522, 25);
            this.lbOperator.Name = "lbOperator";
            this.lbOperator.Size = new System.Drawing.Size(269, 21);
            this.lbOperator.TabIndex = 137;
            // 
            // label30
            // 
            this.label30.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label30.Location = new System.Drawing.Point(364, 51);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(43, 18);
            this.label30.TabIndex = 136;
            this.label30.Text = "Type";
            // 
            // label31
            // 
            this.label31.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label31.Location = new System.Drawing.Point(455, 28);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(60, 18);
            this.label31.TabIndex = 134;
            this.label31.Text = "Operator";
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.AliceBlue;
            this.groupBox2.Controls.Add(this.lbSCNOut);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.lbATDOut);
            this.groupBox2.Controls.Add(this.lbATAOut);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.lbSAOut);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.lbVesselOut);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Location = new System.Drawing.Point(413, 168);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(393, 137);
            this.groupBox2.TabIndex = 135;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Vessel Out";
            // 
            // lbSCNOut
            // 
            this.lbSCNOut.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbSCNOut.ForeColor = System.Drawing.Color.Maroon;
            this.lbSCNOut.Location = new System.Drawing.Point(120, 23);
            this.lbSCNOut.Name = "lbSCNOut";
            this.lbSCNOut.Size = new System.Drawing.Size(127, 21);
            this.lbSCNOut.TabIndex = 126;
            // 
            // label6
            // 
            this.label6.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label6.Location = new System.Drawing.Point(12, 25);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(103, 19);
            this.label6.TabIndex = 125;
            this.label6.Text = "SCN No";
            // 
            // lbATDOut
            // 
            this.lbATDOut.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbATDOut.ForeColor = System.Drawing.Color.Maroon;
            this.lbATDOut.Location = new System.Drawing.Point(257, 92);
            this.lbATDOut.Name = "lbATDOut";
            this.lbATDOut.Size = new System.Drawing.Size(127, 21);
            this.lbATDOut.TabIndex = 122;
            // 
            // lbATAOut
            // 
            this.lbATAOut.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbATAOut.ForeColor = System.Drawing.Color.Maroon;
            this.lbATAOut.Location = new System.Drawing.Point(120, 92);
            this.lbATAOut.Name = "lbATAOut";
            this.lbATAOut.Size = new System.Drawing.Size(127, 21);
            this.lbATAOut.TabIndex = 121;
            // 
            // label8
            // 
            this.label8.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label8.Location = new System.Drawing.Point(12, 95);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(103, 18);
            this.label8.TabIndex = 120;
            this.label8.Text = "ATA/ATD";
            // 
            // lbSAOut
            // 
            this.lbSAOut.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbSAOut.ForeColor = System.Drawing.Color.Maroon;
            this.lbSAOut.Location = new System.Drawing.Point(120, 69);
            this.lbSAOut.Name = "lbSAOut";
            this.lbSAOut.Size = new System.Drawing.Size(264, 21);
            this.lbSAOut.TabIndex = 119;
            // 
            // label10
            // 
            this.label10.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label10.Location = new System.Drawing.Point(12, 72);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(103, 18);
            this.label10.TabIndex = 118;
            this.label10.Text = "Shipping Agent";
            // 
            // lbVesselOut
            // 
            this.lbVesselOut.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbVesselOut.ForeColor = System.Drawing.Color.Maroon;
            this.lbVesselOut.Location = new System.Drawing.Point(120, 46);
            this.lbVesselOut.Name = "lbVesselOut";
            this.lbVesselOut.Size = new System.Drawing.Size(264, 21);
            this.lbVesselOut.TabIndex = 117;
            // 
            // label13
            // 
            this.label13.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label13.Location = new System.Drawing.Point(12, 48);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(106, 19);
            this.label13.TabIndex = 104;
            this.label13.Text = "Vessel ID/Name";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.AliceBlue;
            this.groupBox1.Controls.Add(this.lbSCNIn);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.lbATDIn);
            this.groupBox1.Controls.Add(this.lbATAIn);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.lbSAIn);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.lbVesselIn);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Location = new System.Drawing.Point(7, 168);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(394, 137);
            this.groupBox1.TabIndex = 134;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Vessel In";
            // 
            // lbSCNIn
            // 
            this.lbSCNIn.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbSCNIn.ForeColor = System.Drawing.Color.Maroon;
            this.lbSCNIn.Location = new System.Drawing.Point(120, 23);
            this.lbSCNIn.Name = "lbSCNIn";
            this.lbSCNIn.Size = new System.Drawing.Size(127, 21);
            this.lbSCNIn.TabIndex = 124;
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label3.Location = new System.Drawing.Point(12, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(103, 19);
            this.label3.TabIndex = 123;
            this.label3.Text = "SCN No";
            // 
            // lbATDIn
            // 
            this.lbATDIn.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbATDIn.ForeColor = System.Drawing.Color.Maroon;
            this.lbATDIn.Location = new System.Drawing.Point(257, 92);
            this.lbATDIn.Name = "lbATDIn";
            this.lbATDIn.Size = new System.Drawing.Size(127, 21);
            this.lbATDIn.TabIndex = 122;
            // 
            // lbATAIn
            // 
            this.lbATAIn.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbATAIn.ForeColor = System.Drawing.Color.Maroon;
            this.lbATAIn.Location = new System.Drawing.Point(120, 92);
            this.lbATAIn.Name = "lbATAIn";
            this.lbATAIn.Size = new System.Drawing.Size(127, 21);
            this.lbATAIn.TabIndex = 121;
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label4.Location = new System.Drawing.Point(12, 95);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(103, 18);
            this.label4.TabIndex = 120;
            this.label4.Text = "ATA/ATD";
            // 
            // lbSAIn
            // 
            this.lbSAIn.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbSAIn.ForeColor = System.Drawing.Color.Maroon;
            this.lbSAIn.Location = new System.Drawing.Point(120, 69);
            this.lbSAIn.Name = "lbSAIn";
            this.lbSAIn.Size = new System.Drawing.Size(264, 21);
            this.lbSAIn.TabIndex = 119;
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label2.Location = new System.Drawing.Point(12, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(103, 18);
            this.label2.TabIndex = 118;
            this.label2.Text = "Shipping Agent";
            // 
            // lbVesselIn
            // 
            this.lbVesselIn.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbVesselIn.ForeColor = System.Drawing.Color.Maroon;
            this.lbVesselIn.Location = new System.Drawing.Point(120, 46);
            this.lbVesselIn.Name = "lbVesselIn";
            this.lbVesselIn.Size = new System.Drawing.Size(264, 21);
            this.lbVesselIn.TabIndex = 117;
            // 
            // label17
            // 
            this.label17.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label17.Location = new System.Drawing.Point(12, 48);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(106, 19);
            this.label17.TabIndex = 104;
            this.label17.Text = "Vessel ID/Name";
            // 
            // ContActivityListFrm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(825, 558);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.dbGrid);
            this.Name = "ContActivityListFrm";
            this.Text = "Container History";
            this.Load += new System.EventHandler(this.ActivityListFrm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dbGrid)).EndInit();
            this.panel1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Order matters: the three queries fill dsUser first, and only then do the Load*Dtls
        /// methods read rows from those tables.
        /// </summary>
        private void ActivityListFrm_Load(object sender, System.EventArgs e)
        {
            bool iRetVal;

            iRetVal = sql.OpenContCycleDetails(cycleno);
            if (iRetVal == false) MessageBox.Show(sql.GetErrorMsg);

            iRetVal = sql.OpenContCycleVlsDetails(cycleno);
            if (iRetVal == false) MessageBox.Show(sql.GetErrorMsg);

            

            // Single quotes are doubled before being placed inside the quoted filter, so a value
            // O'B becomes O''B. A null cycleno becomes an empty string, not the text null.
            if (sql.OpenActivityTable(" where a.cycleno ='" + (cycleno ?? "").Replace("'", "''") + "'") == true)
            {
                // Assigning the data source raises InitializeLayout, which hides and renames the
                // columns by position.
                dbGrid.DataSource = sql.dsUser.Tables["ACTIVITY"];
            }
            else MessageBox.Show(sql.GetErrorMsg);

            LoadContainerDtls();
            LoadVslDtls();
            
        }

        /// <summary>
        /// Columns are addressed by index, not name, so the activity query must return them in this
        /// order. It expects at least eleven columns; index 4 holds the date, shown as
        /// day/month/year plus 24-hour time.
        /// </summary>
        private void dbGrid_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            dbGrid.DisplayLayout.Bands[0].Columns[0].Hidden = true;
            dbGrid.DisplayLayout.Bands[0].Columns[1].Hidden = true;
            dbGrid.DisplayLayout.Bands[0].Columns[2].Hidden = true;
            dbGrid.DisplayLayout.Bands[0].Columns[3].Header.Caption = "Location";
            dbGrid.DisplayLayout.Bands[0].Columns[4].Header.Caption = "Date";
            dbGrid.DisplayLayout.Bands[0].Columns[4].Format = "dd/MM/yyyy HH:mm";
            dbGrid.DisplayLayout.Bands[0].Columns[5].Header.Caption = "Activity";
            dbGrid.DisplayLayout.Bands[0].Columns[6].Hidden = true;
            dbGrid.DisplayLayout.Bands[0].Columns[7].Header.Caption = "Status";
            dbGrid.DisplayLayout.Bands[0].Columns[8].Header.Caption = "Operator";
            // The embedded newline splits the caption over two header lines, matching
            // ColHeaderLines = 2 set in the designer.
            dbGrid.DisplayLayout.Bands[0].Columns[9].Header.Caption = "Shippin\nAgent";
            dbGrid.DisplayLayout.Bands[0].Columns[10].Header.Caption = "Container\nAgent";
            
            
            // Any extra columns from index 11 onward are hidden, so columns added to the query
            // stay invisible unless this loop is changed.
            for (int i = 11; i < dbGrid.DisplayLayout.Bands[0].Columns.Count;i++)
                dbGrid.DisplayLayout.Bands[0].Columns[i].Hidden = true;
        }

        private void LoadContainerDtls()
        {
            DataRow dr;
            // With no detail row the method returns early and all container labels keep their
            // empty design-time text.
            if (sql.dsUser.Tables["CONTCYCLEDTLS"].Rows.Count == 0) return;
            
            // Only the first row is shown; any further rows for the same cycle are ignored.
            dr = sql.dsUser.Tables["CONTCYCLEDTLS"].Rows[0];

            lbContainerNo.Text = dr["Containerno"].ToString();
            lbSize.Text =dr["Size"].ToString();
            lbWidth.Text = dr["Width"].ToString();
            lbHeight.Text = dr["Height"].ToString(); 
            lbType.Text = dr["Type"].ToString();
            lbOperator.Text = dr["Operator"].ToString(); 
            lbContAgent.Text = dr["AgentName"].ToString();
            lbContAgentOut.Text = dr["AgentName2"].ToString(); 
            lbStatusIN.Text = dr["contStatus"].ToString();
            lbStatusOut.Text = dr["Statusout"].ToString();

            // A date whose year is 1990 or earlier counts as no date, and the label stays blank.
            // For example, a value in 2015 is shown as 14/03/2015, while a 1900 value is skipped.
            if (InfraCellValueUtil.GetDateValEx(dr["datein"]).Year > 1990)
                lbDateIn.Text = InfraCellValueUtil.GetDateValEx(dr["datein"]).ToString("dd/MM/yyyy");
            if (InfraCellValueUtil.GetDateValEx(dr["dateOut"]).Year > 1990)
                lbDateOut.Text = InfraCellValueUtil.GetDateValEx(dr["dateout"]).ToString("dd/MM/yyyy"); 
                        
        }

        private void LoadVslDtls()
        {
            DataRow dr;
            // Same early return as for container details: an empty vessel table leaves every
            // vessel label blank.
            if (sql.dsUser.Tables["CONTCYCLEVLSDTLS"].Rows.Count == 0) return;
            
            dr = sql.dsUser.Tables["CONTCYCLEVLSDTLS"].Rows[0];

            lbSCNIn.Text = dr["scn"].ToString();
            lbSCNOut.Text = dr["scnout"].ToString();

            // Joins the trimmed vessel id and the vessel name with a slash, e.g. "V01  " and "SEA
            // STAR" give "V01/SEA STAR". With both empty, the label shows just "/".
            lbVesselIn.Text =   dr["vsl_id"].ToString().Trim() + "/" + dr["VeslIn"].ToString(); 
            lbVesselOut.Text = dr["Vslidout"].ToString().Trim() +"/" + dr["VeslOut"].ToString();
            lbSAIn.Text = dr["SAIN"].ToString(); 
            lbSAOut.Text = dr["SAOUTNAme"].ToString();

            // Each of the four arrival and departure dates is filtered with the same 1990
            // threshold, so in and out sides can show independently.
            if (InfraCellValueUtil.GetDateValEx(dr["ATA"]).Year > 1990)
                lbATAIn.Text = InfraCellValueUtil.GetDateValEx(dr["ATA"]).ToString("dd/MM/yyyy");
            if (InfraCellValueUtil.GetDateValEx(dr["ATAOut"]).Year > 1990)
                lbATAOut.Text = InfraCellValueUtil.GetDateValEx(dr["ATAOut"]).ToString("dd/MM/yyyy");
            if (InfraCellValueUtil.GetDateValEx(dr["ATD"]).Year > 1990)
                lbATDIn.Text = InfraCellValueUtil.GetDateValEx(dr["ATD"]).ToString("dd/MM/yyyy");
            if (InfraCellValueUtil.GetDateValEx(dr["ATDOut"]).Year > 1990)
                lbATDOut.Text = InfraCellValueUtil.GetDateValEx(dr["ATDOut"]).ToString("dd/MM/yyyy"); 
            
            
           
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            // Sends the form's whole dataset by reference to the report named contHistory.
            // Printing before Load has run passes whatever dsUser held at construction.
            rptObj.callReport("contHistory", false, this, ref sql.dsUser); 
        }
	}
}
