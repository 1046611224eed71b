/*
 * Drives the inquiry screens end to end on the UI thread that Ui provides. Each test opens a
 * screen through a fresh MainFrm's menu, sets its controls by reflection, clicks its buttons, and
 * then checks its labels, the DataSet tables behind it and the names of the windows it shows.
 * Ui.Dialogs answers the lookup, message and print-preview windows and returns what each one
 * showed, so a print check compares report names. Tests in the same xUnit collection ("db") run
 * one after another, and Ui.Run closes every screen after each test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SolvoRio.SyriTia.Inquiry;
using Xunit;

namespace SyriTia.Inquiry.Tests
{
    [Collection("db")]
    public class ScreenTests
    {
        /// <summary>
        /// Builds a new MainFrm on each call, so its OwnedForms holds only the screen that this
        /// click opens. The entry is matched by exact text among the drop-down items of every
        /// top-level menu. Single throws if no item, or more than one, has that text.
        /// OwnedForms.Single throws if the click opened no owned window, or several.
        /// </summary>
        private static Form OpenFromMenu(string entry)
        {
            MainFrm main = new MainFrm();
            main.Show();
            ToolStripItem item = main.MainMenuStrip.Items.Cast<ToolStripMenuItem>()
                .SelectMany(m => m.DropDownItems.Cast<ToolStripItem>()).Single(i => i.Text == entry);
            item.PerformClick();
            // Runs the messages that the click queued, so the screen has finished opening before
            // it is returned.
            Application.DoEvents();
            return main.OwnedForms.Single();
        }

        [Fact]
        public void MainWindowMenuOpensEachScreenInItsMode()
        {
            Ui.Run(() =>
            {
                WicDiscInq wic = (WicDiscInq)OpenFromMenu("WIC Loading List");
                Assert.Equal(1, wic.nWicMode);
                Assert.Equal("WIC-Export", wic.Text);
                Assert.Equal(1, wic.right.Print);

                ContStuffUnStuffUpdProcessInq stuff = (ContStuffUnStuffUpdProcessInq)OpenFromMenu("Unstuffing Update Process");
                Assert.Equal("UnStuffing", stuff.FormType);

                GenSummaryInq summary = (GenSummaryInq)OpenFromMenu("GatePass Summary");
                Assert.Equal("GatePass Summary", summary.Text);

                BerthPerformInq berth = (BerthPerformInq)OpenFromMenu("Working Berth Sheet");
                // The berth sheet takes its user from Environment.UserName and also puts it in the
                // shared static pub_Userid.
                Assert.Equal(Environment.UserName, berth.User);
                Assert.Equal(Environment.UserName, SolvoRio.SyriTia.Sql.RefTableSql.pub_Userid);
            });
        }
    
        /// <summary>
        /// Reads a control through its field, so name must be the field's name, not the control's
        /// Name property.
        /// </summary>
        private static string Text(Form frm, string name)
        {
            return Ui.Field<Control>(frm, name).Text;
        }

        /// <summary>
        /// Raises Activated by calling the protected Form.OnActivated through reflection, without
        /// focusing the window. The tests call it around lookups so that the screen's activation
        /// handling has run before its fields are read.
        /// </summary>
        private static void Activate(Form frm)
        {
            typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, new object[] { EventArgs.Empty });
        }

        private static void SetText(Form frm, string name, string text)
        {
            Ui.Field<Control>(frm, name).Text = text;
        }

        [Fact]
        public void WicDischargingListsTheScnItemsAndFillsTheSummary()
        {
            Ui.Run(() =>
            {
                WicDiscInq frm = (WicDiscInq)OpenFromMenu("WIC Discharging List");
                Activate(frm);
                List<Form> lookups = new List<Form>();
                // Every lookup window is kept so the test can later check that answering it left
                // it disposed.
                Ui.Dialogs(() => Ui.Click(frm, "btnLookSCN"), lookups.Add);
                Assert.Equal("SCN001", Text(frm, "txtSCN"));
                Ui.Dialogs(() => Ui.Click(frm, "btnLookCrnOptr"), lookups.Add);
                Activate(frm);
                Assert.Equal("SCN001 OP01", Text(frm, "txtSCN") + " " + Text(frm, "txtCraneOptr"));
                Assert.All(lookups, f => Assert.True(f.IsDisposed));
                // Emptied so that the filter below runs with only the SCN set.
                SetText(frm, "txtCraneOptr", "");

                Ui.Click(frm, "btnFilter");
                Assert.Equal(4, frm.sql.dsUser.Tables["WICDISCSTAT"].Rows.Count);
                // The headers add up to the 4 rows: 2 + 1 + 1 by size give hdrTtl 4, 1 FCL + 1 LCL
                // + 2 MT give 4, and 3 picked + 1 unpicked give 4.
                Assert.Equal(new[] { "2", "1", "1", "4", "47.7" },
                    new[] { Text(frm, "hdr20"), Text(frm, "hdr40"), Text(frm, "hdr45"), Text(frm, "hdrTtl"), Text(frm, "hdrTonnage") });
                Assert.Equal(new[] { "1", "1", "2" }, new[] { Text(frm, "hdrFCL"), Text(frm, "hdrLCL"), Text(frm, "hdrMT") });
                Assert.Equal(new[] { "3", "1", "1", "0", "0" },
                    new[] { Text(frm, "hdrPicked"), Text(frm, "hdrUnPick"), Text(frm, "hdrRestowB"), Text(frm, "hdrRestowBV"), Text(frm, "hdrRestowY") });

                // Printing shows one preview, named after the import report, and fills the SKIHdr
                // and WICLIST tables that are checked next.
                Assert.Equal(new[] { "report WICCraneIMP" }, Ui.Dialogs(() => Ui.Click(frm, "btnPrint")));
                Assert.Equal("MV SEA STAR", frm.sql.dsUser.Tables["SKIHdr"].Rows[0]["vesselName"]);
                Assert.Equal(4, frm.sql.dsUser.Tables["WICLIST"].Rows.Count);
            });
        }

        [Fact]
        public void WicLoadingListsTheExportItems()
        {
            Ui.Run(() =>
            {
                WicDiscInq frm = (WicDiscInq)OpenFromMenu("WIC Loading List");
                SetText(frm, "txtSCN", "SCN001");
                Ui.Click(frm, "btnFilter");
                Assert.Equal(3, frm.sql.dsUser.Tables["WICDISCSTAT"].Rows.Count);
                // Mode 1 lists 3 rows for SCN001, and hdrTtl 3 is hdr20 1 plus hdr40 2.
                Assert.Equal(new[] { "1", "2", "3", "2" }, new[] { Text(frm, "hdr20"), Text(frm, "hdr40"), Text(frm, "hdrTtl"), Text(frm, "hdrFCL") });

                // Same print path as discharging, but with the export report name and a single
                // SKIHdr row.
                Assert.Equal(new[] { "report WICCraneEXP" }, Ui.Dialogs(() => Ui.Click(frm, "btnPrint")));
                Assert.Equal(new[] { 1, 3 }, new[] { frm.sql.dsUser.Tables["SKIHdr"].Rows.Count, frm.sql.dsUser.Tables["WICLIST"].Rows.Count });
            });
        }

        [Fact]
        public void BerthSheetPrintsOneReportPerWorkShift()
        {
            Ui.Run(() =>
            {
                BerthPerformInq frm = (BerthPerformInq)OpenFromMenu("Working Berth Sheet");
                // The SCN lookup is answered with OK, and that also fills the vessel name label.
                Ui.Dialogs(() => Ui.Click(frm, "btnLookSCN"));
                Assert.Equal("SCN001", Text(frm, "txtSCN"));
                Assert.Equal("MV SEA STAR", Text(frm, "lbVesselName"));

                // One preview per WORKBERTHSHEET row: 3 rows give 3 BertPerfom reports.
                List<string> shown = Ui.Dialogs(() => Ui.Click(frm, "btnPrint"));
                Assert.Equal(3, frm.sql.dsChk.Tables["WORKBERTHSHEET"].Rows.Count);
                Assert.Equal(new[] { "report BertPerfom", "report BertPerfom", "report BertPerfom" }, shown);
            });
        }

        [Fact]
        public void DailyGateShowsTodayThenFiltersByDateAndType()
        {
            Ui.Run(() =>
            {
                DailyGateInOutInq frm = (DailyGateInOutInq)OpenFromMenu("Daily Gate In/Out");
                // Opening the screen already fills GATEPASS, before any filter is run.
                Assert.Equal(3, frm.sql.dsUser.Tables["GATEPASS"].Rows.Count);
                Thread screenThread = Thread.CurrentThread;
                bool filledElsewhere = false;
                // Records whether any later row change to GATEPASS happens on a thread other than
                // the test's, which is the UI thread. It is checked near the end.
                frm.sql.dsUser.Tables["GATEPASS"].RowChanged += delegate { filledElsewhere |= Thread.CurrentThread != screenThread; };
                // Polled with Until because the header labels may be filled after control returns
                // to the test. 1 + 1 + 1 by size make hdrTtl 3.
                Assert.True(Ui.Until(() => Text(frm, "hdrTtl") == "3"));
                Assert.Equal(new[] { "1", "1", "1", "21.5" }, new[] { Text(frm, "hdr20"), Text(frm, "hdr40"), Text(frm, "hdr45"), Text(frm, "hdrTonnage") });

                Ui.Field<DateTimePicker>(frm, "dCheckInFr").Value = new DateTime(2012, 3, 5);
                Ui.Field<DateTimePicker>(frm, "dCheckInTo").Value = new DateTime(2012, 3, 6);
                Ui.Field<ComboBox>(frm, "cmbType").SelectedItem = "IN";
                Ui.Click(frm, "btnFilter");
                // Waits both for the new total and for lblPrintInProcess to be empty. hdr20 1 plus
                // hdr40 2 give 3, and so do FCL 2 plus MT 1.
                Assert.True(Ui.Until(() => Text(frm, "hdrTtl") == "3" && Text(frm, "lblPrintInProcess") == ""));
                Assert.Equal(new[] { "1", "2", "2", "1" }, new[] { Text(frm, "hdr20"), Text(frm, "hdr40"), Text(frm, "hdrFCL"), Text(frm, "hdrMT") });

                List<string> shown = Ui.Dialogs(() => Ui.Click(frm, "btnPrint"));
                Assert.Equal(new[] { "report DailyGatePass" }, shown);
                // Waits until lblPrintInProcess is empty again before ContSum is read.
                Assert.True(Ui.Until(() => Text(frm, "lblPrintInProcess") == ""));
                DataRow sum = frm.sql.dsUser.Tables["ContSum"].Rows[0];
                // Converted to int so the check holds whatever numeric type the columns use.
                // inc_tues 5 equals inc_20 1 plus inc_40 2 counted twice each.
                Assert.Equal(new object[] { 1, 2, 3, 5 }, new[] { sum["inc_20"], sum["inc_40"], sum["inc_unit"], sum["inc_tues"] }.Select(Convert.ToInt32).Cast<object>());
                Assert.False(filledElsewhere, "Filter or Print filled the grid's table on another thread");

                // With the print right removed, the same button shows only an Access Denied
                // message.
                frm.right.Print = 0;
                Assert.Equal(new[] { "Access Denied..." }, Ui.Dialogs(() => Ui.Click(frm, "btnPrint")));
            });
        }

        [Fact]
        public void SkiUpdateLocationFiltersAndOpensContainerHistory()
        {
            Ui.Run(() =>
            {
                ContSKIUpdLocInq frm = (ContSKIUpdLocInq)OpenFromMenu("SKI Update Location");
                List<Form> dialogs = new List<Form>();
                // The lookup is answered with OK and puts SCN002 in txtSCN. The test then switches
                // to SCN001 for the filter.
                Ui.Dialogs(() => Ui.Click(frm, "btnLookSCN"), dialogs.Add);
                Assert.Equal("SCN002", Text(frm, "txtSCN"));
                SetText(frm, "txtSCN", "SCN001");
                Ui.Field<RadioButton>(frm, "rbDone").Checked = true;
                Ui.Click(frm, "btnFilter");
                DataTable items = frm.sql.dsUser.Tables["ContSKIUpdLoc"];
                // Rows are compared in table order and as stored text, so the lower-case container
                // number must stay lower-case.
                Assert.Equal(new[] { "ABCU0000001", "ABCU0000002", "abcu0000004" }, items.Rows.Cast<DataRow>().Select(r => r["containerno"].ToString()));
                Assert.Equal("CY1", items.Rows[0]["cycleno"]);

                Control grid = Ui.Field<Control>(frm, "dbGrid");
                Point cell = FirstRowPoint(grid);
                string vessels = null;
                // Double-clicking the first row opens the history window. Its labels are read
                // inside inspect because Dialogs closes the window right afterwards.
                List<string> shown = Ui.Dialogs(() => DoubleClick(grid, cell),
                    f => { vessels = Text(f, "lbVesselIn") + " > " + Text(f, "lbVesselOut"); dialogs.Add(f); });
                Assert.Equal(new[] { "Container History" }, shown);
                Assert.Equal("V123/MV SEA STAR > V456/MV OCEAN", vessels);
                // Both the SCN lookup and the history window must be disposed once they are
                // answered.
                Assert.All(dialogs, f => Assert.True(f.IsDisposed));

                Assert.Equal(new[] { "report updLocInSKI" }, Ui.Dialogs(() => Ui.Click(frm, "btnPrint")));
            });
        }
    
        /// <summary>
        /// Finds the one DataGridView nested in the grid control (All skips the control itself) and
        /// takes a point 3 pixels inside its first cell. It maps that point through screen
        /// coordinates into the grid control's client coordinates, because the mouse event is
        /// raised on the outer control. Single throws if there is no DataGridView or more than one.
        /// </summary>
        private static Point FirstRowPoint(Control grid)
        {
            DataGridView view = Ui.All<DataGridView>(grid).Single();
            Rectangle cell = view.GetCellDisplayRectangle(0, 0, false);
            Point onView = new Point(cell.X + 3, cell.Y + 3);
            return grid.PointToClient(view.PointToScreen(onView));
        }

        /// <summary>
        /// Raises MouseDown on the grid control with a click count of 2, through the protected
        /// OnMouseDown, so no real mouse input is needed. Only MouseDown handlers see it.
        /// </summary>
        private static void DoubleClick(Control grid, Point point)
        {
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 2, point.X, point.Y, 0) });
        }

        [Fact]
        public void StuffingAndUnstuffingFilterByStatus()
        {
            Ui.Run(() =>
            {
                ContStuffUnStuffUpdProcessInq stuff = (ContStuffUnStuffUpdProcessInq)OpenFromMenu("Stuffing Update Process");
                Ui.Field<RadioButton>(stuff, "rdbOut").Checked = true;
                Ui.Click(stuff, "btnFilter");
                Assert.Equal(new[] { "XYZU0000001" }, Containers(stuff.sql.dsUser.Tables["ContStuffUpdProcess"]));
                Assert.Equal(new[] { "report updProcessInqStuffing" }, Ui.Dialogs(() => Ui.Click(stuff, "btnPrint")));

                ContStuffUnStuffUpdProcessInq unstuff = (ContStuffUnStuffUpdProcessInq)OpenFromMenu("Unstuffing Update Process");
                // As on the WIC screen, activation is raised before and after the container
                // lookup, so the field is read after the screen's activation handling.
                Activate(unstuff);
                Form lookup = null;
                Ui.Dialogs(() => Ui.Click(unstuff, "btnCont"), f => lookup = f);
                Activate(unstuff);
                Assert.Equal("ABCU0000001", Text(unstuff, "txtContainer"));
                Assert.True(lookup.IsDisposed);
                SetText(unstuff, "txtContainer", "");
                Ui.Field<RadioButton>(unstuff, "rbPending").Checked = true;
                Ui.Click(unstuff, "btnFilter");
                Assert.Equal(new[] { "ABCU0000009" }, Containers(unstuff.sql.dsUser.Tables["ContStuffUpdProcess"]));
                Assert.Equal(new[] { "report updProcessInqUnStuffing" }, Ui.Dialogs(() => Ui.Click(unstuff, "btnPrint")));
            });
        }

        /// <summary>
        /// Container numbers in the table's row order, for comparison as a sequence.
        /// </summary>
        private static IEnumerable<string> Containers(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(r => r["containerno"].ToString());
        }

        [Fact]
        public void ContainerHistoryShowsTheCycleAndPrints()
        {
            Ui.Run(() =>
            {
                // cycleno is set before Show because the labels are checked right after Show with
                // nothing else done, so the form has to load that cycle while it is being shown.
                ContActivityListFrm frm = new ContActivityListFrm();
                frm.cycleno = "CY1";
                frm.Show();
                Assert.Equal("ABCU0000001", Text(frm, "lbContainerNo"));
                Assert.Equal("05/03/2012", Text(frm, "lbDateIn"));
                Assert.Equal("10/03/2012", Text(frm, "lbDateOut"));
                Assert.Equal("V456/MV OCEAN", Text(frm, "lbVesselOut"));
                Assert.Equal("09/03/2012", Text(frm, "lbATAOut"));
                Assert.Equal(2, frm.sql.dsUser.Tables["ACTIVITY"].Rows.Count);
                // On this form the print button is the field button1.
                Assert.Equal(new[] { "report contHistory" }, Ui.Dialogs(() => Ui.Click(frm, "button1")));
            });
        }

        [Fact]
        public void YearlySummaryDrawsTheYearAndPrintsTheChart()
        {
            Ui.Run(() =>
            {
                GenSummaryInq frm = (GenSummaryInq)OpenFromMenu("GatePass Summary");
                Ui.Field<DateTimePicker>(frm, "dDateFr").Value = new DateTime(2012, 6, 1);
                Ui.Click(frm, "btnFilter");
                DataTable summary = frm.sql.dsUser.Tables["SUMMARY"];
                // Filtering from June 2012 gives 12 rows. Row index 2, which the test treats as
                // March, holds 4 and 1 in its second and third columns.
                Assert.Equal(12, summary.Rows.Count);
                DataRow march = summary.Rows[2];
                Assert.Equal(new object[] { 4, 1 }, new[] { march[1], march[2] }.Select(Convert.ToInt32).Cast<object>());

                // Printing is expected to write a file into the PDF folder under the user's
                // Personal folder. Success means that folder has more files than the count taken
                // before printing, within Until's 20 seconds.
                string pdfs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PDF");
                int before = Directory.Exists(pdfs) ? Directory.GetFiles(pdfs).Length : 0;
                Ui.Dialogs(() => Ui.Click(frm, "btnPrint"));
                Assert.True(Ui.Until(() => Directory.Exists(pdfs) && Directory.GetFiles(pdfs).Length > before));
            });
        }
    }
}
