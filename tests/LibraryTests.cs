/*
 * Exercises InquirySql's query methods against the database that the shared "db" collection
 * fixture loads. Each test calls Open or Load methods, asserts that they return true, and then
 * checks row counts and column values in the named tables of sql.dsUser. Row and Count look tables
 * up by name, and Ints converts selected columns of a row to int so they can be compared with int
 * arrays. The expected numbers come from the loaded test data, so a change to that data or to a
 * query's filtering shows up here as a changed count.
 */
using System;
using System.Data;
using System.Linq;
using SolvoRio.SyriTia.Inquiry;
using Xunit;

namespace SyriTia.Inquiry.Tests
{
    /// <summary>
    /// Joins the collection whose fixture starts the database once for all its classes; xUnit does
    /// not run tests of one collection in parallel with each other.
    /// </summary>
    [Collection("db")]
    public class LibraryTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each Fact, so no test reads tables that another
        /// test filled through this field.
        /// </summary>
        private readonly InquirySql sql = new InquirySql();

        /// <summary>
        /// Returns the first row unless told otherwise; it throws if the last call did not create
        /// that table or left it with fewer rows.
        /// </summary>
        private DataRow Row(string table, int row = 0)
        {
            return sql.dsUser.Tables[table].Rows[row];
        }

        private int Count(string table)
        {
            return sql.dsUser.Tables[table].Rows.Count;
        }

        /// <summary>
        /// Convert.ToInt32 lets counts stored as any numeric type be compared with int arrays; a
        /// DBNull value would throw instead.
        /// </summary>
        private static int[] Ints(DataRow row, params string[] columns)
        {
            return columns.Select(c => Convert.ToInt32(row[c])).ToArray();
        }

        [Fact]
        public void WicSummaryCountsPerVessel()
        {
            // Each call is checked as a pair: first the bool result, then the first row of the
            // table named in the next assertion. Note that the table name is not derived from the
            // method name; OpenWicDischargeNoSplit is read from WICLOADING, for example.
            Assert.True(sql.OpenWicDischargeNoSplit("SCN001", ""));
            Assert.Equal(new[] { 1, 1, 0, 0 }, Ints(Row("WICLOADING"), "mt20", "fcl20", "fcl40", "lcl45"));
            Assert.True(sql.OpenWicLoading("SCN001", "AG1", ""));
            Assert.Equal(new[] { 1, 0 }, Ints(Row("WICDISCH"), "fcl20", "mt40"));
            Assert.True(sql.OpenWicTranshipImpNoSplit("SCN001", ""));
            Assert.Equal(new[] { 1, 0 }, Ints(Row("WICTRANSHIPIMP"), "fcl40", "mt20"));
            Assert.True(sql.OpenWicRestow("SCN001", ""));
            Assert.Equal(new[] { 1, 0, 0 }, Ints(Row("WICRESTORE"), "y40", "k45", "d40"));
            Assert.True(sql.OpenWicRestowVessel("SCN001", ""));
            Assert.Equal(1, Convert.ToInt32(Row("WICRESTOREVESSEL")["k45"]));
            // The second argument here is a raw SQL fragment that starts with AND, written by the
            // test exactly as it is passed.
            Assert.True(sql.OpenWicDGClassImpNoSplit("SCN001", " AND scn = 'SCN001' "));
            Assert.Equal(new[] { 1, 1, 0 }, Ints(Row("WICDGCLASSIMP"), "dg1_20", "dg2_45", "dg3_20"));
            Assert.True(sql.OpenWicSVCOverHeightImpNoSplit("SCN001", "", "OG"));
            Assert.Equal(1, Convert.ToInt32(Row("WICSVCOVERHEIGHTIMP")["svc_40"]));
        }

        [Fact]
        public void WicHeaderWorkTimeDelaysAndVouchers()
        {
            Assert.True(sql.OpenWicSCNInfo("SCN001"));
            Assert.Equal("MV SEA STAR", Row("WICSCNINFO")["vsl_name"]);
            Assert.True(sql.OpenWicOpenCloseHatch("SCN001", "", ""));
            // Both hatch calls fill WICHATCHCOUNT. The two readings spell the column "total" and
            // "Total", which works because DataRow column lookup ignores case. The first row holds
            // 2 after the first call and 3 after the second.
            Assert.Equal(2, Convert.ToInt32(Row("WICHATCHCOUNT")["total"]));
            Assert.True(sql.OpenWicOpenCloseHatch2("SCN001", "", ""));
            Assert.Equal(3, Convert.ToInt32(Row("WICHATCHCOUNT")["Total"]));
            Assert.True(sql.OpenWicWorkTime("SCN001", ""));
            // The expected 2100 minutes is 35 hours of work for the vessel.
            Assert.Equal(2100, Convert.ToInt32(Row("WICWORKTIME")["WorkMin"]));
            // The ORDER BY fragment fixes the row order by start time, which lets the two delays
            // be compared in sequence as 30 and 60.
            Assert.True(sql.OpenWicDelayinfo("SCN001", " ORDER BY starttime"));
            Assert.Equal(new[] { 30, 60 }, sql.dsUser.Tables["WICDELAYINFO"].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["WorkMin"])));
            Assert.True(sql.OpenWicDelayTime("SCN001", ""));
            Assert.Equal(2, Count("WICDELAYTIME"));
            Assert.True(sql.OpenWicVoucher(" WHERE h.scn = 'SCN001' "));
            // DataTable.Select filters in memory by refno, and [0] throws if no R1 row exists.
            Assert.Equal(390, Convert.ToInt32(sql.dsUser.Tables["WICVOU"].Select("refno = 'R1'")[0]["ttlMin"]));
            Assert.True(sql.OpenWrkBerthPer(" WHERE w.scn = 'SCN001' "));
            Assert.Equal(1, Count("BerthPer"));
        }

        [Fact]
        public void BerthPerformanceVoucherIsStoredMarkedPrintedAndReadBack()
        {
            // Loading WrkBerthPerf first gives NewRow the table's schema. UpdateDB is then called
            // with a name that differs from it only in case, and the failure text from GetErrorMsg
            // becomes the assertion message.
            Assert.True(sql.LoadWrkBerthPer());
            DataTable vouchers = sql.dsUser.Tables["WrkBerthPerf"];
            DataRow row = vouchers.NewRow();
            row["VoucherNo"] = "V0002";
            row["SCN"] = "SCN002";
            row["StartWork"] = new DateTime(2012, 3, 9, 9, 0, 0);
            // DischargeMT20 is written as the string "3" and UnCont as the double 3.5, so the
            // round trip also checks the stored column types.
            row["DischargeMT20"] = "3";
            row["UnCont"] = 3.5;
            row["VouPrinted"] = false;
            vouchers.Rows.Add(row);
            Assert.True(sql.UpdateDB("WRKBERTHPERF"), sql.GetErrorMsg);

            Assert.True(sql.LoadWrkBerthPer1("V0002"));
            DataRow stored = Row("WrkBerthPerf");
            // Assert.Equal on object arrays compares element by element with Equals, so each
            // stored value must match in type as well as value; a decimal 3.5 would not equal the
            // double 3.5.
            Assert.Equal(new object[] { "SCN002", new DateTime(2012, 3, 9, 9, 0, 0), "3", 3.5, false },
                new[] { stored["SCN"], stored["StartWork"], stored["DischargeMT20"], stored["UnCont"], stored["VouPrinted"] });

            // The printed flags are changed on the reloaded row and written through
            // UpdateStoragePrinted with the whole DataSet. Its failure text comes from ErrMsg
            // rather than GetErrorMsg, and reloading by voucher number confirms that the flags
            // were stored.
            stored["VouPrinted"] = true;
            stored["VouPrintedOn"] = new DateTime(2012, 3, 10, 8, 0, 0);
            stored["VouPrintedBy"] = "u2";
            Assert.True(sql.UpdateStoragePrinted("WrkBerthPerf", sql.dsUser), sql.ErrMsg);
            Assert.True(sql.LoadWrkBerthPer1("V0002"));
            Assert.Equal(new object[] { true, "u2" }, new[] { Row("WrkBerthPerf")["VouPrinted"], Row("WrkBerthPerf")["VouPrintedBy"] });
        }

        [Fact]
        public void GateListsAndMonthlyGatePass()
        {
            Assert.True(sql.OpenGateInOutTable(" WHERE g.scn='SCN001' "));
            Assert.Equal(5, Count("GATEPASS"));
            Assert.True(sql.LoadGateInOutTb(" WHERE g.scn='SCN001' "));
            Assert.Contains("20' FCL GP", sql.dsUser.Tables["gateInOut"].Rows.Cast<DataRow>().Select(r => r["contSizeTypeStatus"]));
            // The fragment spans the whole month, from midnight of its first day to the last
            // second of its last day.
            Assert.True(sql.OpenMonthlyGatePass(" AND (checkinOn >= '01/Mar/2012 00:00:00' AND checkinOn <= '31/Mar/2012 23:59:59') "));
            // Single throws unless exactly one MONTHLYGATE row has that check-in day, so the query
            // must return one row per day.
            DataRow sixth = sql.dsUser.Tables["MONTHLYGATE"].Select("Checkinon = '06/03/2012'").Single();
            Assert.Equal(new[] { 2, 4 }, Ints(sixth, "s40", "tues"));
            Assert.True(sql.OpenContGpUpdLocInq(" WHERE g.scn='SCN001' "));
            Assert.Equal(5, Count("ContGpUpdLoc"));
        }

        [Fact]
        public void ContainerHistoryAndActivityLists()
        {
            Assert.True(sql.OpenContCycleHis(" WHERE c.containerno='ABCU0000001' "));
            Assert.Equal(new object[] { "MV SEA STAR", "MV OCEAN", "AGONE" }, new[] { Row("CONTCYCLE")["VeslIn"], Row("CONTCYCLE")["VeslOut"], Row("CONTCYCLE")["contAgent"] });
            Assert.True(sql.OpenActivityTable(" where a.cycleno ='CY1'"));
            Assert.Equal(new object[] { "01-Discharge", "No", "MBL1" }, new[] { Row("ACTIVITY")["Expr1"], Row("ACTIVITY")["transhipment"], Row("ACTIVITY")["BL_No"] });
            Assert.True(sql.OpenActivityTable());
            Assert.Equal("XYZU0000001", Row("ACTIVITY")["containerno"]);
            Assert.True(sql.LoadContActvityTb(" WHERE a.containerno='ABCU0000001' "));
            Assert.Equal("20' MT", Row("contActivityHdr")["contSizeTypeStatus"]);
            Assert.Equal(2, Count("contActivityItm"));
            Assert.True(sql.OpenContHisList(" WHERE c.containerno='ABCU0000001' "));
            Assert.Equal("Discharge", Row("ContHis")["movement"]);
        }

        [Fact]
        public void YardContainersLocationsAndUsage()
        {
            // The expected DayLen is computed at run time as whole days from the yard entry to
            // today; both ends fall at midnight, so TotalDays has no fraction to truncate.
            int days = (int)(DateTime.Today - new DateTime(2012, 3, 5)).TotalDays;
            Assert.True(sql.OpenContInYardTable(" WHERE a.scn='SCN001' "));
            Assert.Equal(days, Convert.ToInt32(Row("CONTYARDITM")["DayLen"]));
            Assert.True(sql.LoadContInYardTb(" WHERE a.scn='SCN001' "));
            Assert.Equal("IMP", Row("contYardItm")["Type"]);
            Assert.True(sql.OpenTCardImp(" WHERE i.scn = 'SCN001' "));
            Assert.Equal("OP1 Operator One", Row("TCARDIMP")["Operator"]);
            Assert.True(sql.OpenLocation());
            Assert.Equal(new[] { 2, 2 }, new[] { Count("LOCATION"), Count("LOCATION1") });
            Assert.True(sql.GetYardUsage());
            // GetYardUsage leaves an open reader in sql.dr rather than a table. Read moves it to
            // the first row, and Close releases it after the values are checked.
            Assert.True(sql.dr.Read());
            Assert.Equal(new object[] { "A", 1 }, new[] { sql.dr["block"], Convert.ToInt32(sql.dr["used"]) });
            sql.dr.Close();
        }

        [Fact]
        public void ImportExportItemsAgentsAndCheckPrintList()
        {
            Assert.True(sql.OpenImportTable(" WHERE i.scn='SCN001' "));
            Assert.Equal(4, Count("IMPORTITEM"));
            Assert.True(sql.OpenExportItem(" WHERE i.scn='SCN001' "));
            Assert.Equal(3, Count("EXPORTITEM"));
            Assert.True(sql.LoadContAgent("SCN002"));
            Assert.Equal(new object[] { "AG2" }, sql.dsUser.Tables["ContAgent"].Rows.Cast<DataRow>().Select(r => r["contAgent"]));
            Assert.True(sql.OpenImpAgent("SCN001"));
            Assert.Equal(2, Count("ImpAgent"));
            // One call fills three tables, WICLIST, WICLIST1 and SKIHdr, and their counts are
            // checked together. The two variants after it refill WICLIST with 3 and then 4 rows.
            Assert.True(sql.OpenWicCheckPrintList(" WHERE i.scn='SCN001' ", "SCN001"));
            Assert.Equal(new[] { 4, 1, 1 }, new[] { Count("WICLIST"), Count("WICLIST1"), Count("SKIHdr") });
            Assert.True(sql.OpenWicCheckPrintList3(" WHERE i.scn='SCN001' ", "SCN001"));
            Assert.Equal(new[] { 3, 1 }, new[] { Count("WICLIST"), Count("SKIHdr") });
            Assert.True(sql.OpenWicCheckPrintList2(" WHERE i.scn='SCN001' ", "SCN001"));
            Assert.Equal(4, Count("WICLIST"));
        }

        [Fact]
        public void StuffingMonthlyListsAndSummaries()
        {
            Assert.True(sql.LoadStuffMthTb(" WHERE h.scn='SCN001' "));
            Assert.Equal(new[] { 1, 2 }, new[] { Count("StuffMth_hdr"), Count("StuffMth") });
            Assert.True(sql.LoadStuffMthSummaryList(" WHERE h.scn='SCN001' "));
            Assert.Equal(2, Count("SummaryList"));
            Assert.True(sql.LoadStuffMthSummary(" WHERE h.scn='SCN001' "));
            Assert.Equal(1, Count("stuff_sum_hdr"));
        }

        [Fact]
        public void UserLogListsTheModuleWhateverItsCase()
        {
            // The filter value is lowercase "inquiry" and both rows are still expected, so
            // matching on the module must not depend on case.
            Assert.True(sql.OpenUserLogs(" WHERE u.Module = 'inquiry' "));
            Assert.Equal(new object[] { "User One", "User One" }, sql.dsUser.Tables["USERLOG"].Rows.Cast<DataRow>().Select(r => r["UserName"]));
        }
    }
}
