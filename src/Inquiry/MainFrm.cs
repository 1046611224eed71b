/*
 * Builds the main window's menu and opens inquiry screens from it. Each menu item creates a new
 * screen, so choosing it twice opens two windows. The handler sets the mode or type field that the
 * screen reads, then passes the screen with its rights object to OpenScreen. The constructor also
 * stores the Windows user name in the static RefTableSql.pub_Userid.
 */
using System;
using System.Windows.Forms;
using SolvoRio.SyriTia.Sql;
using SolvoRio.AccessRight.Access;

namespace SolvoRio.SyriTia.Inquiry
{
    /// <summary>
    /// Main window: its menu opens each inquiry screen in its mode.
    /// </summary>
    public class MainFrm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.MenuStrip menuStrip1;
        private string User = Environment.UserName;

        public MainFrm()
        {
            InitializeComponent();
            RefTableSql.pub_Userid = User;
        }

        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            ToolStripMenuItem wic = new ToolStripMenuItem("&WIC");
            wic.DropDownItems.Add("WIC Discharging List", null, delegate { WicInq(0); });
            wic.DropDownItems.Add("WIC Loading List", null, delegate { WicInq(1); });
            wic.DropDownItems.Add("Working Berth Sheet", null, delegate { BerthPerformInq frm = new BerthPerformInq(); frm.User = User; OpenScreen(frm, frm.right); });
            ToolStripMenuItem gate = new ToolStripMenuItem("&Gate");
            gate.DropDownItems.Add("Daily Gate In/Out", null, delegate { DailyGateInOutInq frm = new DailyGateInOutInq(); OpenScreen(frm, frm.right); });
            ToolStripMenuItem yard = new ToolStripMenuItem("&Yard");
            yard.DropDownItems.Add("SKI Update Location", null, delegate { ContSKIUpdLocInq frm = new ContSKIUpdLocInq(); OpenScreen(frm, frm.right); });
            yard.DropDownItems.Add("Stuffing Update Process", null, delegate { StuffInq("Stuffing"); });
            yard.DropDownItems.Add("Unstuffing Update Process", null, delegate { StuffInq("UnStuffing"); });
            ToolStripMenuItem summary = new ToolStripMenuItem("&Summary");
            summary.DropDownItems.Add("Container Export Summary", null, delegate { SummaryInq(0); });
            summary.DropDownItems.Add("GatePass Details Summary", null, delegate { SummaryInq(1); });
            summary.DropDownItems.Add("GatePass Summary", null, delegate { SummaryInq(2); });
            summary.DropDownItems.Add("Container Import Summary", null, delegate { SummaryInq(3); });
            this.menuStrip1.Items.AddRange(new ToolStripItem[] { wic, gate, yard, summary });
            this.MainMenuStrip = this.menuStrip1;
            this.Controls.Add(this.menuStrip1);
            this.ClientSize = new System.Drawing.Size(640, 400);
            this.Name = "MainFrm";
            this.Text = "SyriTia Inquiry";
        }

        private void WicInq(int nWicMode)
        {
            WicDiscInq frm = new WicDiscInq();
            frm.nWicMode = nWicMode;
            OpenScreen(frm, frm.right);
        }

        private void StuffInq(string FormType)
        {
            ContStuffUnStuffUpdProcessInq frm = new ContStuffUnStuffUpdProcessInq();
            frm.FormType = FormType;
            OpenScreen(frm, frm.right);
        }

        private void SummaryInq(int nType)
        {
            GenSummaryInq frm = new GenSummaryInq();
            frm.SetSummaryType = nType;
            OpenScreen(frm, frm.right);
        }

        /// <summary>
        /// Every screen opened from this menu gets Print set to 1 (allowed) before it is shown.
        /// Making the main window its Owner keeps the screen above that window and closes it along
        /// with it.
        /// </summary>
        private void OpenScreen(Form frm, AccessRights right)
        {
            right.Print = 1;
            frm.Owner = this;
            frm.Show();
        }
    }
}
