/*
 * A yearly summary inquiry form that charts one of four summaries, chosen by Option. The caller
 * sets the type through SetSummaryType before the form loads. Load turns that type into the window
 * title. Filter queries InquirySql for the chosen year and binds the first result table to the
 * chart, reusing the title in the bottom caption. Print sends the chart to the chosen printer in
 * landscape, but only when the Print right allows it.
 */
namespace SolvoRio.SyriTia.Inquiry
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using Infragistics.UltraChart.Core;
    using Infragistics.UltraChart.Core.Events;
    using SolvoRio.AccessRight.Access;
    using Infragistics.Win.UltraWinChart;
    using Infragistics.UltraChart.Shared.Events;
    using Infragistics.UltraChart.Shared.Styles;
    using System.Resources;

    public class GenSummaryInq : Form
    {
        private UltraChart uChart;
        private Panel panel2;
        private Panel panel1;
        private Label label1;
        private Button btnPrint;
        private Button btnFilter;
        private Button btnExit;
        private DateTimePicker dDateFr;
        /// <summary>
        /// Summary type: 0 export, 1 gate pass details, 2 gate pass summary, 3 import. Any other
        /// value leaves the title as "GenSummaryInq".
        /// </summary>
        internal int Option = 0;
        private PrintDialog printDialog1;
        private PrintDocument printDocument1;
        public AccessRights right = new AccessRights();
        public InquirySql sql = new InquirySql();
        private Container components = null;

        public GenSummaryInq()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            uChart = new UltraChart();
            panel2 = new System.Windows.Forms.Panel();
            panel1 = new System.Windows.Forms.Panel();
            label1 = new System.Windows.Forms.Label();
            btnPrint = new System.Windows.Forms.Button();
            btnFilter = new System.Windows.Forms.Button();
            btnExit = new System.Windows.Forms.Button();
            dDateFr = new System.Windows.Forms.DateTimePicker();
            printDialog1 = new System.Windows.Forms.PrintDialog();
            printDocument1 = new System.Drawing.Printing.PrintDocument();
            panel2.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            uChart.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            uChart.AutoScrollMargin = new System.Drawing.Size(0, 0);
            uChart.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            uChart.Axis.X.Labels.Flip = false;
            uChart.Axis.X.Labels.HorizontalAlign = StringAlignment.Near;
            uChart.Axis.X.Labels.ItemFormat = AxisItemLabelFormat.ItemLabel;
            uChart.Axis.X.Labels.ItemFormatString = "<ITEM_LABEL>";
            uChart.Axis.X.Labels.Orientation = TextOrientation.VerticalLeftFacing;
            uChart.Axis.X.Labels.OrientationAngle = 0;
            uChart.Axis.X.Labels.VerticalAlign = StringAlignment.Center;
            uChart.Axis.X.ScrollScale.Height = 10;
            uChart.Axis.X.ScrollScale.Visible = false;
            uChart.Axis.X.ScrollScale.Width = 15;
            uChart.Axis.X.TickmarkInterval = 0.0;
            uChart.Axis.X2.Labels.Flip = false;
            uChart.Axis.X2.Labels.ItemFormat = AxisItemLabelFormat.ItemLabel;
            uChart.Axis.X2.Labels.ItemFormatString = "<ITEM_LABEL>";
            uChart.Axis.X2.Labels.Orientation = TextOrientation.VerticalLeftFacing;
            uChart.Axis.X2.Labels.OrientationAngle = 0;
            uChart.Axis.X2.Labels.VerticalAlign = StringAlignment.Center;
            uChart.Axis.X2.ScrollScale.Height = 10;
            uChart.Axis.X2.ScrollScale.Visible = false;
            uChart.Axis.X2.ScrollScale.Width = 15;
            uChart.Axis.X2.TickmarkInterval = 0.0;
            uChart.Axis.Y.Labels.Flip = false;
            uChart.Axis.Y.Labels.HorizontalAlign = StringAlignment.Far;
            uChart.Axis.Y.Labels.ItemFormat = AxisItemLabelFormat.DataValue;
            uChart.Axis.Y.Labels.ItemFormatString = "<DATA_VALUE:00.00>";
            uChart.Axis.Y.Labels.Orientation = TextOrientation.Horizontal;
            uChart.Axis.Y.Labels.OrientationAngle = 0;
            uChart.Axis.Y.Labels.SeriesFormatString = "";
            uChart.Axis.Y.Labels.VerticalAlign = StringAlignment.Center;
            uChart.Axis.Y.ScrollScale.Height = 10;
            uChart.Axis.Y.ScrollScale.Visible = false;
            uChart.Axis.Y.ScrollScale.Width = 15;
            uChart.Axis.Y.TickmarkInterval = 0.0;
            uChart.Axis.Y2.Labels.Flip = false;
            uChart.Axis.Y2.Labels.HorizontalAlign = StringAlignment.Near;
            uChart.Axis.Y2.Labels.ItemFormat = AxisItemLabelFormat.DataValue;
            uChart.Axis.Y2.Labels.ItemFormatString = "<DATA_VALUE:00.00>";
            uChart.Axis.Y2.Labels.Orientation = TextOrientation.Horizontal;
            uChart.Axis.Y2.Labels.OrientationAngle = 0;
            uChart.Axis.Y2.Labels.SeriesFormatString = "";
            uChart.Axis.Y2.Labels.VerticalAlign = StringAlignment.Center;
            uChart.Axis.Y2.ScrollScale.Height = 10;
            uChart.Axis.Y2.ScrollScale.Visible = false;
            uChart.Axis.Y2.ScrollScale.Width = 15;
            uChart.Axis.Y2.TickmarkInterval = 0.0;
            uChart.Axis.Z.Labels.Flip = false;
            uChart.Axis.Z.Labels.HorizontalAlign = StringAlignment.Near;
            uChart.Axis.Z.Labels.ItemFormat = AxisItemLabelFormat.DataValue;
            uChart.Axis.Z.Labels.ItemFormatString = "<DATA_VALUE:00.00>";
            uChart.Axis.Z.Labels.Orientation = TextOrientation.Horizontal;
            uChart.Axis.Z.Labels.OrientationAngle = 0;
            uChart.Axis.Z.Labels.SeriesFormatString = "";
            uChart.Axis.Z.Labels.VerticalAlign = StringAlignment.Center;
            uChart.Axis.Z.ScrollScale.Height = 10;
            uChart.Axis.Z.ScrollScale.Visible = false;
            uChart.Axis.Z.ScrollScale.Width = 15;
            uChart.Axis.Z.TickmarkInterval = 0.0;
            uChart.Axis.Z2.Labels.Flip = false;
            uChart.Axis.Z2.Labels.HorizontalAlign = StringAlignment.Near;
            uChart.Axis.Z2.Labels.ItemFormat = AxisItemLabelFormat.None;
            uChart.Axis.Z2.Labels.ItemFormatString = "";
            uChart.Axis.Z2.Labels.Orientation = TextOrientation.Horizontal;
            uChart.Axis.Z2.Labels.OrientationAngle = 0;
            uChart.Axis.Z2.Labels.SeriesFormatString = "";
            uChart.Axis.Z2.Labels.VerticalAlign = StringAlignment.Center;
            uChart.Axis.Z2.ScrollScale.Height = 10;
            uChart.Axis.Z2.ScrollScale.Visible = false;
            uChart.Axis.Z2.ScrollScale.Width = 15;
            uChart.Axis.Z2.TickmarkInterval = 0.0;
            uChart.EmptyChartText = "";
            uChart.Location = new System.Drawing.Point(6, 102);
            uChart.Name = "uChart";
            uChart.ScrollBarImage = null;
            uChart.Size = new System.Drawing.Size(736, 532);
            uChart.TabIndex = 0;
            uChart.TitleLeft.Text = "Unit of Container";
            uChart.TitleLeft.WrapText = true;
            uChart.TitleRight.HorizontalAlign = StringAlignment.Far;
            uChart.TitleRight.Text = "Month";
            uChart.TitleRight.VerticalAlign = StringAlignment.Near;
            uChart.TitleRight.WrapText = true;
            uChart.TitleTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline)), System.Drawing.GraphicsUnit.Point, 0);
            uChart.TitleTop.Text = "Seaside Cargo Terminals Ltd";
            uChart.UserLayerIndex = null;
            panel2.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            panel2.BackColor = System.Drawing.Color.Honeydew;
            panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel2.Controls.Add(panel1);
            panel2.Location = new System.Drawing.Point(6, 4);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(736, 94);
            panel2.TabIndex = 38;
            panel1.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            panel1.BackColor = System.Drawing.Color.Ivory;
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel1.Controls.Add(label1);
            panel1.Controls.Add(btnPrint);
            panel1.Controls.Add(btnFilter);
            panel1.Controls.Add(btnExit);
            panel1.Controls.Add(dDateFr);
            panel1.Location = new System.Drawing.Point(10, 10);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(716, 72);
            panel1.TabIndex = 36;
            label1.ForeColor = System.Drawing.SystemColors.Highlight;
            label1.Location = new System.Drawing.Point(14, 28);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(99, 18);
            label1.TabIndex = 117;
            label1.Text = "Summary Year";
            btnPrint.BackColor = System.Drawing.Color.White;
            btnPrint.FlatStyle = FlatStyle.Flat;
            btnPrint.ForeColor = System.Drawing.Color.Maroon;
            btnPrint.Location = new System.Drawing.Point(362, 21);
            btnPrint.Name = "btnPrint";
            btnPrint.Size = new System.Drawing.Size(89, 34);
            btnPrint.TabIndex = 115;
            btnPrint.Text = "Print";
            btnPrint.Click += new EventHandler(btnPrint_Click);
            btnFilter.BackColor = System.Drawing.Color.White;
            btnFilter.FlatStyle = FlatStyle.Flat;
            btnFilter.ForeColor = System.Drawing.Color.Maroon;
            btnFilter.Location = new System.Drawing.Point(269, 21);
            btnFilter.Name = "btnFilter";
            btnFilter.Size = new System.Drawing.Size(89, 34);
            btnFilter.TabIndex = 114;
            btnFilter.Text = "Filter";
            btnFilter.Click += new EventHandler(btnFilter_Click);
            btnExit.BackColor = System.Drawing.Color.Maroon;
            btnExit.FlatStyle = FlatStyle.Flat;
            btnExit.ForeColor = System.Drawing.Color.White;
            btnExit.Location = new System.Drawing.Point(456, 21);
            btnExit.Name = "btnExit";
            btnExit.Size = new System.Drawing.Size(89, 34);
            btnExit.TabIndex = 113;
            btnExit.Text = "Exit";
            btnExit.Click += new EventHandler(btnExit_Click);
            dDateFr.CustomFormat = "yyyy";
            dDateFr.Format = DateTimePickerFormat.Custom;
            dDateFr.Location = new System.Drawing.Point(115, 25);
            dDateFr.Name = "dDateFr";
            dDateFr.ShowUpDown = true;
            dDateFr.Size = new System.Drawing.Size(105, 22);
            dDateFr.TabIndex = 51;
            printDialog1.Document = printDocument1;
            AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            base.ClientSize = new System.Drawing.Size(752, 642);
            base.Controls.Add(panel2);
            base.Controls.Add(uChart);
            base.Name = "GenSummaryInq";
            base.Text = "GenSummaryInq";
            base.Load += new EventHandler(GenSummaryInq_Load);
            panel2.ResumeLayout(false);
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Write-only. Set it before the form loads, because the title is computed only in Load.
        /// Filter reads it again on every query.
        /// </summary>
        public int SetSummaryType
        {
            set
            {
                Option = value;
            }
        }
        private void GenSummaryInq_Load(object sender, EventArgs e)
        {
            switch (Option)
            {
                case 0:
                    this.Text = "Container Export Summary";
                    break;
                case 1:
                    this.Text = "GatePass Details Summary";
                    break;
                case 2:
                    this.Text = "GatePass Summary";
                    break;
                case 3:
                    this.Text = "Container Import Summary";
                    break;
            }
        }

        private void btnFilter_Click(object sender, EventArgs e)
        {
            // On failure the error text is shown and the chart keeps whatever it last displayed.
            if (!sql.OpenGeneralYearlySummary(Option, dDateFr.Value.Year))
            {
                MessageBox.Show(sql.GetErrorMsg);
                return;
            }

            // Reuses the title chosen in Load, followed by the year taken from the year-only
            // picker.
            uChart.TitleBottom.Text = this.Text + " for Year " +dDateFr.Value.Year.ToString();

            uChart.Data.ZeroAligned = true;
	        uChart.Data.MinValue = 0.0;
	        // The value axis is fixed at 0 to 50000 rather than scaled to the returned data.
	        uChart.Data.MaxValue = 50000.0;
	        uChart.Legend.Location = LegendLocation.Right;
	        uChart.Legend.Margins.Left = 5;
	        uChart.Legend.Margins.Right = 10;
	        uChart.Legend.Margins.Top = 15;
	        uChart.Legend.Margins.Bottom = 90;
	        uChart.Legend.SpanPercentage = 15;

            // Only the first table of the dataset is bound, replacing any earlier binding.
            uChart.Data.DataSource = sql.dsUser.Tables[0];
            uChart.Data.DataBind();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Only a Print value of exactly 1 grants access.
            if (right.Print != 1)
            {
                MessageBox.Show("Access Denied...");
                return;
            }
            else
            {
                // Returns without any message when the dataset holds no tables.
                if (sql.dsUser.Tables.Count == 0) return;

                if (printDialog1.ShowDialog(this) == DialogResult.OK)
                {
                    // Page settings are built from the printer picked in the dialog, then forced
                    // to landscape.
                    PageSettings pageSettings = new PageSettings(printDialog1.PrinterSettings);
                    pageSettings.Landscape = true;
                    uChart.PrintChart(printDialog1.PrinterSettings, pageSettings);
                }
            }
        }
    }
}
