/*
 * Drives the inquiry screens through their controls to check filtering, print rules and error
 * paths, running each UI test inside Ui.Run with the database of the "db" collection. Controls are
 * reached through their private field names with Ui.Field and buttons through Ui.Click. Enter and
 * typed letters are raised by calling Control's protected OnKeyDown and OnKeyPress through
 * reflection. Results are read from header labels or from the DataSet of each screen's sql object;
 * Ui.Dialogs' result is compared with dialog message texts, and Ui.Until is awaited on a status
 * label before the gate screen's tables are read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SolvoRio.SyriTia.Inquiry;
using Xunit;

namespace SyriTia.Inquiry.Tests
{
    /// <summary>The rules, branches and error paths the screens and queries rest on.</summary>
    [Collection("db")]
    public class RuleTests
    {
        /// <summary>
        /// Form.Show raises Load, and the single DoEvents lets pending messages run before the test
        /// sets any fields.
        /// </summary>
        private static T Show<T>(T frm) where T : Form
        {
            frm.Show();
            Application.DoEvents();
            return frm;
        }

        /// <summary>
        /// Looks the control up by its field name in the form class, so renaming a field breaks
        /// these tests.
        /// </summary>
        private static string Text(Form frm, string name)
        {
            return Ui.Field<Control>(frm, name).Text;
        }

        private static void SetText(Form frm, string name, string text)
        {
            Ui.Field<Control>(frm, name).Text = text;
        }

        /// <summary>
        /// OnKeyDown is protected, so reflection raises KeyDown as if Enter were pressed in the
        /// box; the test name states that Enter filters the same as the button.
        /// </summary>
        private static void PressEnter(Control box)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(box, new object[] { new KeyEventArgs(Keys.Return) });
        }

        /// <summary>
        /// Assert.Equal on sequences compares them in order, so the row order of each table matters
        /// wherever this is used.
        /// </summary>
        private static IEnumerable<string> Containers(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(r => r["containerno"].ToString());
        }

        [Fact]
        public void WicSummaryCountsOnlyTheCraneOperatorsPicksWithinTheDates()
        {
            Ui.Run(() =>
            {
                // nWicMode is set in the initializer, before Show, so the mode is already in place
                // when the form loads.
                WicDiscInq frm = Show(new WicDiscInq { nWicMode = 0 });
                SetText(frm, "txtSCN", "SCN001");
                SetText(frm, "txtCraneOptr", "op01");
                Ui.Field<CheckBox>(frm, "chkDate").Checked = true;
                Ui.Field<DateTimePicker>(frm, "dPickFr").Value = new DateTime(2012, 3, 5);
                Ui.Field<DateTimePicker>(frm, "dPickTo").Value = new DateTime(2012, 3, 5);
                Ui.Click(frm, "btnFilter");
                // The expected headers are 3 total, 3 picked, 0 unpicked, 1 restow and 2
                // twenty-foot, with picked plus unpicked equal to the total (3 + 0 = 3).
                Assert.Equal(new[] { "3", "3", "0", "1", "2" },
                    new[] { Text(frm, "hdrTtl"), Text(frm, "hdrPicked"), Text(frm, "hdrUnPick"), Text(frm, "hdrRestowB"), Text(frm, "hdr20") });

                SetText(frm, "txtSCN", "SCN001");
                Ui.Field<CheckBox>(frm, "chkDate").Checked = true;
                Ui.Field<DateTimePicker>(frm, "dPickFr").Value = new DateTime(2012, 3, 6);
                Ui.Field<DateTimePicker>(frm, "dPickTo").Value = new DateTime(2012, 3, 6);
                Ui.Click(frm, "btnFilter");
                // On the following day, with the SCN and the date check set again, both the total
                // and the restow count are expected to be 0.
                Assert.Equal(new[] { "0", "0" }, new[] { Text(frm, "hdrTtl"), Text(frm, "hdrRestowB") });
            });
        }

        [Fact]
        public void PendingDoneAndOutFilterByStatusFromTheButtonOrEnter()
        {
            Ui.Run(() =>
            {
                ContSKIUpdLocInq ski = Show(new ContSKIUpdLocInq());
                Ui.Field<RadioButton>(ski, "rbPending").Checked = true;
                PressEnter(Ui.Field<TextBox>(ski, "txtContainer"));
                // Only ABCU0000003 is expected when Pending is chosen and Enter is pressed in the
                // container box.
                Assert.Equal(new[] { "ABCU0000003" }, Containers(ski.sql.dsUser.Tables["ContSKIUpdLoc"]));

                // FormType selects stuffing or unstuffing before Show. The same radio buttons then
                // filter by status: Done is empty for stuffing, while unstuffing returns one
                // container.
                ContStuffUnStuffUpdProcessInq stuff = Show(new ContStuffUnStuffUpdProcessInq { FormType = "Stuffing" });
                Ui.Field<RadioButton>(stuff, "rbPending").Checked = true;
                PressEnter(Ui.Field<TextBox>(stuff, "txtContainer"));
                Assert.Equal(new[] { "XYZU0000009" }, Containers(stuff.sql.dsUser.Tables["ContStuffUpdProcess"]));
                Ui.Field<RadioButton>(stuff, "rbDone").Checked = true;
                Ui.Click(stuff, "btnFilter");
                Assert.Empty(Containers(stuff.sql.dsUser.Tables["ContStuffUpdProcess"]));

                ContStuffUnStuffUpdProcessInq unstuff = Show(new ContStuffUnStuffUpdProcessInq { FormType = "UnStuffing" });
                Ui.Field<RadioButton>(unstuff, "rbDone").Checked = true;
                Ui.Click(unstuff, "btnFilter");
                Assert.Equal(new[] { "ABCU0000002" }, Containers(unstuff.sql.dsUser.Tables["ContStuffUpdProcess"]));
            });
        }

        [Fact]
        public void DateFiltersTakeEachDayFromMidnightToItsLastMoment()
        {
            Ui.Run(() =>
            {
                ContSKIUpdLocInq ski = Show(new ContSKIUpdLocInq());
                SetText(ski, "txtSCN", "SCN003");
                Ui.Field<RadioButton>(ski, "rbDone").Checked = true;
                Ui.Field<CheckBox>(ski, "chkDate").Checked = true;
                Ui.Field<DateTimePicker>(ski, "dDateFr").Value = new DateTime(2012, 3, 7);
                Ui.Field<DateTimePicker>(ski, "dDateTo").Value = new DateTime(2012, 3, 7);
                Ui.Click(ski, "btnFilter");
                // Consecutive one-day ranges each return only that day's container, so each range
                // must run from the day's midnight to its last moment without spilling into the
                // next day.
                Assert.Equal(new[] { "EDGU0000001" }, Containers(ski.sql.dsUser.Tables["ContSKIUpdLoc"]));

                Ui.Field<DateTimePicker>(ski, "dDateFr").Value = new DateTime(2012, 3, 8);
                Ui.Field<DateTimePicker>(ski, "dDateTo").Value = new DateTime(2012, 3, 8);
                Ui.Click(ski, "btnFilter");
                Assert.Equal(new[] { "EDGU0000002" }, Containers(ski.sql.dsUser.Tables["ContSKIUpdLoc"]));

                WicDiscInq wic = Show(new WicDiscInq { nWicMode = 0 });
                SetText(wic, "txtSCN", "SCN003");
                Ui.Field<CheckBox>(wic, "chkDate").Checked = true;
                Ui.Field<DateTimePicker>(wic, "dPickFr").Value = new DateTime(2012, 3, 7);
                Ui.Field<DateTimePicker>(wic, "dPickTo").Value = new DateTime(2012, 3, 7);
                Ui.Click(wic, "btnFilter");
                Assert.Equal("2", Text(wic, "hdrTtl"));

                DailyGateInOutInq gate = Show(new DailyGateInOutInq());
                Ui.Field<DateTimePicker>(gate, "dCheckInFr").Value = new DateTime(2012, 3, 7);
                Ui.Field<DateTimePicker>(gate, "dCheckInTo").Value = new DateTime(2012, 3, 7);
                Ui.Click(gate, "btnFilter");
                // GATEPASS is read only after Ui.Until reports that lblPrintInProcess has become
                // empty.
                Assert.True(Ui.Until(() => Text(gate, "lblPrintInProcess") == ""));
                Assert.Equal(new[] { "EDGU0000003" }, Containers(gate.sql.dsUser.Tables["GATEPASS"]));
            });
        }

        [Fact]
        public void BerthSheetReportsEachShiftWithinItsHoursAndRefusesAnEmptyScn()
        {
            Ui.Run(() =>
            {
                BerthPerformInq frm = Show(new BerthPerformInq());
                // The Print right is granted directly, so the click gets past the rights check.
                // With the SCN still empty, no dialog is expected.
                frm.right.Print = 1;
                Assert.Empty(Ui.Dialogs(() => Ui.Click(frm, "btnPrint")));

                SetText(frm, "txtSCN", "SCN001");
                List<string> perShift = new List<string>();
                // perShift gains one entry each time the callback runs. Contains guards against a
                // wicdelay table that was never created, in which case 0 is used.
                Ui.Dialogs(() => Ui.Click(frm, "btnPrint"), f =>
                {
                    DataSet ds = frm.sql.dsUser;
                    perShift.Add(string.Join(" ", ds.Tables["BERTHPERFORM"].Rows.Cast<DataRow>().Select(r => r["refno"]))
                        + "/" + (ds.Tables.Contains("wicdelay") ? ds.Tables["wicdelay"].Rows.Count : 0));
                });
                // Three shifts are expected: R1 with 2 delays, then a shift with no rows, then R2
                // with no delays.
                Assert.Equal(new[] { "R1/2", "/0", "R2/0" }, perShift);
            });
        }

        [Fact]
        public void DailyGateTotalsAddInAndOutUnitsAndTeus()
        {
            Ui.Run(() =>
            {
                DailyGateInOutInq frm = Show(new DailyGateInOutInq());
                frm.right.Print = 1;
                Ui.Field<DateTimePicker>(frm, "dCheckInFr").Value = new DateTime(2012, 3, 5);
                Ui.Field<DateTimePicker>(frm, "dCheckInTo").Value = new DateTime(2012, 3, 6);
                Ui.Field<ComboBox>(frm, "cmbType").SelectedItem = "OUT";
                Ui.Click(frm, "btnFilter");
                Assert.True(Ui.Until(() => Text(frm, "lblPrintInProcess") == ""));
                // With OUT selected, only one container is expected across the two-day range.
                Assert.Equal(new[] { "ABCU0000001" }, Containers(frm.sql.dsUser.Tables["GATEPASS"]));

                // the type is picked from its list by its first letter, not typed
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(Ui.Field<ComboBox>(frm, "cmbType"), new object[] { new KeyPressEventArgs('i') });
                Ui.Click(frm, "btnFilter");
                Assert.True(Ui.Until(() => Text(frm, "lblPrintInProcess") == ""));
                // OrderBy removes the dependence on row order for the three containers returned
                // for the type chosen by the letter 'i'.
                Assert.Equal(new[] { "ABCU0000005", "ABCU0000006", "ABCU0000007" }, Containers(frm.sql.dsUser.Tables["GATEPASS"]).OrderBy(c => c));

                Ui.Field<ComboBox>(frm, "cmbType").SelectedItem = "ALL";
                Ui.Dialogs(() => Ui.Click(frm, "btnPrint"));
                Assert.True(Ui.Until(() => Text(frm, "lblPrintInProcess") == ""));
                DataRow sum = frm.sql.dsUser.Tables["ContSum"].Rows[0];
                string[] totals = { "ttl_20", "ttl_40", "inc_unit", "out_unit", "ttl_unit", "inc_tues", "out_tues", "ttl_tues" };
                // Units add as 2 twenty-foot plus 2 forty-foot, which is 4, and as 3 in plus 1
                // out, also 4. TEUs add as 5 in plus 1 out, which is 6 and matches 2 + 2 × 2 for
                // the two sizes.
                Assert.Equal(new[] { 2, 2, 3, 1, 4, 5, 1, 6 }, totals.Select(c => Convert.ToInt32(sum[c])));
            });
        }

        [Fact]
        public void PrintIsRefusedWithoutThePrintRight()
        {
            Ui.Run(() =>
            {
                // Unlike the tests above, no Print right is granted here, so each click must raise
                // exactly one "Access Denied..." message.
                Form[] screens = { new ContSKIUpdLocInq(), new ContStuffUnStuffUpdProcessInq(), new BerthPerformInq(), new GenSummaryInq() };
                foreach (Form frm in screens)
                {
                    Show(frm);
                    Assert.Equal(new[] { "Access Denied..." }, Ui.Dialogs(() => Ui.Click(frm, "btnPrint")));
                }
            });
        }

        [Fact]
        public void FailingQueryReachesGetErrorMsg()
        {
            // Runs without any screen. A failing query returns false and leaves the database
            // message, which names the bad column, in GetErrorMsg, and the same instance still
            // succeeds on the next call.
            InquirySql sql = new InquirySql();
            Assert.False(sql.OpenUserLogs(" WHERE u.nosuchcolumn = 1 "));
            Assert.Contains("nosuchcolumn", sql.GetErrorMsg);
            Assert.True(sql.OpenUserLogs(""));
            // A table name that is not in dsUser returns false with the method's own "Not Exist!"
            // message rather than a database error.
            Assert.False(sql.UpdateDB("NOSUCHTABLE"));
            Assert.Equal("NOSUCHTABLE Not Exist!", sql.GetErrorMsg);
        }
    }
}
