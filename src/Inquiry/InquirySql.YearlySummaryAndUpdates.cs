/*
 * Reads inquiry data into the shared dsUser DataSet and writes WrkBerthPerf rows back from it. The
 * unstuff and user-log queries append a caller-supplied filter clause to a SELECT and pass it to
 * OpenTable. The yearly summary runs one of four stored procedures chosen by nOpt, with a year
 * parameter. Writes go through UpdateDB: for WRKBERTHPERF it first calls
 * SetWrkBerthPerfSqlCommand, which builds cmdInsert and assigns it to ad.InsertCommand, then hands
 * ad and dsUser to UpdateTable. Exceptions in the Open and Update methods are caught and stored
 * through SetErrorMsg, and those methods return a bool for success.
 */
using System;
using System.Data;
using System.Configuration;
using SolvoRio.MSSqlConnect;
using System.Data.SqlClient;

namespace SolvoRio.SyriTia.Inquiry
{
    public partial class InquirySql: SqlBaseLib
    {
        #region OpenContUnStuffUpdProcessInq
        /// <summary>
        /// Selects unstuffItem rows, left-joined to unstuffHdr on both scn and refno and to the
        /// trader profile on the operator code, so an item with no header or trader still appears,
        /// with nulls in those columns. Filter is inserted verbatim between the joins and ORDER BY.
        /// It must bring its own WHERE keyword and end in whitespace, because ORDER BY follows it
        /// with no separator. The result lands in the ContStuffUpdProcess table.
        /// </summary>
        public bool OpenContUnStuffUpdProcessInq(string Filter)
        {            
            // sh.unstuffed is exposed as stuffed and sh.doc_no as reffno, so readers of
            // ContStuffUpdProcess must use those column names.
            string fetchSQL = "SELECT  s.scn, sh.doc_no as reffno, s.containerno, s.contStatus, rtf.trader_name as Operator," +
                              " s.location, s.newlocation, s.cargotype, s.size, sh.unstuffed as stuffed, sh.completed, s.cargoDesc" +
                              " FROM unstuffItem s " +
                              " Left Outer Join unstuffHdr sh On sh.scn = s.scn " +
                              " and sh.refno = s.refno " +
                              " Left Outer Join KPCREFTABLE.dbo.Ref_Trader_Profile rtf On rtf.trader_code = s.Operator " +
                               Filter + "ORDER BY s.containerno";
            
           // reftbldb is loaded from the RefSqlDatabase app setting only while it is empty or
           // null. Once set, later calls on this instance reuse it.
           if (reftbldb == "" || reftbldb == null)
               reftbldb = ConfigurationManager.AppSettings["RefSqlDatabase"];

           // Puts the configured database name in place of the placeholder. With a setting of
           // MyRef, the join reads MyRef.dbo.Ref_Trader_Profile. Replace is case-sensitive and
           // also rewrites any occurrence inside Filter. If the setting is absent, the null value
           // removes the placeholder, leaving .dbo.Ref_Trader_Profile.
           fetchSQL = fetchSQL.Replace("KPCREFTABLE", reftbldb);

           return OpenTable("ContStuffUpdProcess", fetchSQL, ref dsUser);
        }

        public bool OpenGeneralYearlySummary(int nOpt, int year)
        {
            SqlCommand comand = new SqlCommand();
            SqlDataAdapter adapter = new SqlDataAdapter();

            // The source column name only matters for adapter updates; for this select call only
            // the explicit Value below is sent.
            comand.Parameters.Add(new SqlParameter("@year", SqlDbType.Int, 4, "year"));
            comand.Parameters["@year"].Value = year;
            comand.CommandType = CommandType.StoredProcedure;
            switch (nOpt)
            {
                case 0: comand.CommandText = "dbo.UDF_YearlyExportSumm"; break;
                case 1: comand.CommandText = "dbo.UDF_YearlyGatePassDetails"; break;
                case 2: comand.CommandText = "dbo.UDF_YearlyGatePassSumm"; break;
                case 3: comand.CommandText = "dbo.UDF_YearlyImportSumm"; break;
            }

            // Fill opens the connection itself when it is closed and closes it again afterwards,
            // so no explicit Open is needed here.
            comand.Connection = GetConnection;

            adapter.SelectCommand = comand;
            bool opened = false;
            try
            {
                // Fill appends rows to an existing table. Without this Clear, asking for 2019 and
                // then 2020 would leave both years' rows in SUMMARY. Clear keeps the columns, so a
                // procedure with a different result shape adds its new columns beside the old
                // ones.
                if (dsUser.Tables.Contains("SUMMARY"))
                    dsUser.Tables["SUMMARY"].Clear();

                adapter.Fill(dsUser, "SUMMARY");
                opened = true;
            }
            catch (Exception er)
            {
                // The exception is not rethrown. The caller sees false and reads the stored
                // message.
                SetErrorMsg = er.Message;
            }
            return opened;
        }
        /// <summary>
        /// The inner join keeps only log entries whose userid has a matching userpass row. Filter
        /// is padded by spaces on both sides, so it may be empty or a WHERE clause using the u and
        /// p aliases. Rows are sorted by date, then user id, into the USERLOG table.
        /// </summary>
        public bool OpenUserLogs(string Filter)
        {
            string fetchSQL = "SELECT u.Userid ,p.UserName,p.Level,u.[Date],u.Module,u.Activity from Userlog u " +
                               " inner join userpass p on u.userid=p.userid " + Filter + " order by u.[Date],u.userid ";

            return OpenTable("USERLOG", fetchSQL, ref dsUser);
        }
        #endregion
        #region UpdateTable
        /// <summary>
        /// Passes dsUser and the table name to ad.Update, using whatever commands ad holds at that
        /// moment. Returns true only when the call completes without throwing; otherwise it keeps
        /// the exception message.
        /// </summary>
        public bool UpdateTable(string TableName)
        {
            bool updated = false;
            try
            {
                ad.Update(dsUser, TableName);
                updated = true;
            }
            catch (Exception er)
            {
                SetErrorMsg = er.Message;
            }
            return updated;
        }
        #endregion
        #region UpdateDB
        /// <summary>
        /// Matching trims and upper-cases the name, so " wrkBerthPerf " is accepted, but the
        /// untrimmed TableName is what gets passed on. The insert command has to be in place before
        /// the update runs, which is why it is built first on every call. A null TableName throws
        /// on Trim and ends up as a stored message with a false result.
        /// </summary>
        public bool UpdateDB(string TableName)
        {
            bool updated = false;

            try
            {
                switch (TableName.Trim().ToUpper())
                {
                    case "WRKBERTHPERF":
                        SetWrkBerthPerfSqlCommand();
                        if (UpdateTable(TableName, ref ad, ref dsUser))
                        {
                            updated = true;
                        }
                        else
                        {
                            SetErrorMsg = GetErrorMsg;
                        }
                        break;
                    default:
                        // Any other name is rejected here and caught below. For example, "Orders"
                        // returns false with the message "Orders Not Exist!".
                        throw new Exception(TableName + " Not Exist!");
                }
            }
            catch (Exception er)
            {
                SetErrorMsg = er.Message;
            }
            return updated;
        }
        #endregion
        #region SetWrkBerthPerfSqlCommand
        /// <summary>
        /// Builds a parameterized INSERT into WrkBerthPerf in the database named by voucherdb and
        /// installs it as ad's InsertCommand. The statement lists 65 columns and 65 @ parameters in
        /// the same order, and each parameter is created with a matching source column below. Only
        /// the insert command is set here.
        /// </summary>
        public void SetWrkBerthPerfSqlCommand()
        {
            cmdInsert.CommandText = "INSERT INTO " + voucherdb + ".dbo.WrkBerthPerf(VoucherNo, SCN, StartWork, EndWork, " +
            "DischargeMT20, DischargeMT40, DischargeMT45, " +
            "DischargeFCL20, DischargeFCL40, DischargeFCL45, " +
            "DischargeLCL20, DischargeLCL40, DischargeLCL45, " +
            "LoadingMT20, LoadingMT40, LoadingMT45, " +
            "LoadingFCL20, LoadingFCL40, LoadingFCL45, " +
            "LoadingLCL20, LoadingLCL40, LoadingLCL45, " +
            "TransMT20, TransMT40, TransMT45, TransLaden20, TransLaden40, TransLaden45, " +
            "RestowBerth20, RestowBerth40, RestowBerth45, RestowVsl20, RestowVsl40, RestowVsl45, RestowCY20, RestowCY40, RestowCY45, " +
            "OOGDischarge20, OOGDischarge40, OOGDischarge45, OOGLoading20, OOGLoading40, OOGLoading45, " +
            "Hatch, UnCont, GrossWrkHrs, NettWrkHrs, DelayHrs, GrossRate, NettRate, VoucheredOn, VoucheredBy, VouPrinted, VouPrintedOn, " +
            "VouPrintedBy,ContAgent,  DG1_20, DG1_40, DG1_45,"+
            "DG2_20, DG2_40, DG2_45, DG3_20, DG3_40, DG3_45) " +
            " VALUES (@VoucherNo, @SCN, @StartWork, @EndWork, @DischargeMT20, @DischargeMT40, @DischargeMT45, @DischargeFCL20, @DischargeFCL40, " +
            "@DischargeFCL45, @DischargeLCL20, @DischargeLCL40, @DischargeLCL45, @LoadingMT20, @LoadingMT40, @LoadingMT45, @LoadingFCL20, " +
            "@LoadingFCL40, @LoadingFCL45, @LoadingLCL20, @LoadingLCL40, @LoadingLCL45, @TransMT20, @TransMT40, @TransMT45, " +
            "@TransLaden20, @TransLaden40, @TransLaden45, @RestowBerth20, @RestowBerth40, @RestowBerth45, @RestowVsl20, @RestowVsl40, " +
            "@RestowVsl45, @RestowCY20, @RestowCY40, @RestowCY45, @OOGDischarge20, @OOGDischarge40, @OOGDischarge45, @OOGLoading20, " +
            "@OOGLoading40, @OOGLoading45, @Hatch, @UnCont, @GrossWrkHrs, @NettWrkHrs, @DelayHrs, @GrossRate, @NettRate, @VoucheredOn, " +
            "@VoucheredBy, @VouPrinted, @VouPrintedOn, @VouPrintedBy, @ContAgent,  @DG1_20, @DG1_40, @DG1_45, @DG2_20, @DG2_40, @DG2_45, " +
            " @DG3_20, @DG3_40, @DG3_45)";

            // Parameters are rebuilt on the same cmdInsert each time before it is assigned to ad.
            SetWrkBerthPerfCmdParameter(ref cmdInsert);

            ad.InsertCommand = cmdInsert;
        }
        /// <summary>
        /// Clearing first lets this run on every UpdateDB call without the parameter list growing.
        /// The fourth constructor argument is the source column: during an adapter update, each
        /// row's value in that DataRow column fills the parameter. A renamed column in dsUser
        /// therefore needs its name changed here too.
        /// </summary>
        private void SetWrkBerthPerfCmdParameter(ref SqlCommand cmd)
        {
            cmd.Parameters.Clear();
            cmd.Connection = GetConnection;
            cmd.CommandType = CommandType.Text;

            cmd.Parameters.Add(new SqlParameter("@VoucherNo", SqlDbType.NVarChar, 15, "VoucherNo"));
            cmd.Parameters.Add(new SqlParameter("@SCN", SqlDbType.NVarChar, 50, "SCN"));
            cmd.Parameters.Add(new SqlParameter("@StartWork", SqlDbType.DateTime, 8, "StartWork"));
            cmd.Parameters.Add(new SqlParameter("@EndWork", SqlDbType.DateTime, 8, "EndWork"));
            // The per-size counts with suffixes 20, 40 and 45 are all sent as NVarChar of up to 15
            // characters, whatever the DataRow column type. Longer input strings are cut to that
            // size.
            cmd.Parameters.Add(new SqlParameter("@DischargeMT20", SqlDbType.NVarChar, 15, "DischargeMT20"));
            cmd.Parameters.Add(new SqlParameter("@DischargeMT40", SqlDbType.NVarChar, 15, "DischargeMT40"));
            cmd.Parameters.Add(new SqlParameter("@DischargeMT45", SqlDbType.NVarChar, 15, "DischargeMT45"));
            cmd.Parameters.Add(new SqlParameter("@DischargeFCL20", SqlDbType.NVarChar, 15, "DischargeFCL20"));
            cmd.Parameters.Add(new SqlParameter("@DischargeFCL40", SqlDbType.NVarChar, 15, "DischargeFCL40"));
            cmd.Parameters.Add(new SqlParameter("@DischargeFCL45", SqlDbType.NVarChar, 15, "DischargeFCL45"));
            cmd.Parameters.Add(new SqlParameter("@DischargeLCL20", SqlDbType.NVarChar, 15, "DischargeLCL20"));
            cmd.Parameters.Add(new SqlParameter("@DischargeLCL40", SqlDbType.NVarChar, 15, "DischargeLCL40"));
            cmd.Parameters.Add(new SqlParameter("@DischargeLCL45", SqlDbType.NVarChar, 15, "DischargeLCL45"));

            cmd.Parameters.Add(new SqlParameter("@LoadingMT20", SqlDbType.NVarChar, 15, "LoadingMT20"));
            cmd.Parameters.Add(new SqlParameter("@LoadingMT40", SqlDbType.NVarChar, 15, "LoadingMT40"));
            cmd.Parameters.Add(new SqlParameter("@LoadingMT45", SqlDbType.NVarChar, 15, "LoadingMT45"));
            cmd.Parameters.Add(new SqlParameter("@LoadingFCL20", SqlDbType.NVarChar, 15, "LoadingFCL20"));
            cmd.Parameters.Add(new SqlParameter("@LoadingFCL40", SqlDbType.NVarChar, 15, "LoadingFCL40"));
            cmd.Parameters.Add(new SqlParameter("@LoadingFCL45", SqlDbType.NVarChar, 15, "LoadingFCL45"));
            cmd.Parameters.Add(new SqlParameter("@LoadingLCL20", SqlDbType.NVarChar, 15, "LoadingLCL20"));
            cmd.Parameters.Add(new SqlParameter("@LoadingLCL40", SqlDbType.NVarChar, 15, "LoadingLCL40"));
            cmd.Parameters.Add(new SqlParameter("@LoadingLCL45", SqlDbType.NVarChar, 15, "LoadingLCL45"));

            cmd.Parameters.Add(new SqlParameter("@TransMT20", SqlDbType.NVarChar, 15, "TransMT20"));
            cmd.Parameters.Add(new SqlParameter("@TransMT40", SqlDbType.NVarChar, 15, "TransMT40"));
            cmd.Parameters.Add(new SqlParameter("@TransMT45", SqlDbType.NVarChar, 15, "TransMT45"));
            cmd.Parameters.Add(new SqlParameter("@TransLaden20", SqlDbType.NVarChar, 15, "TransLaden20"));
            cmd.Parameters.Add(new SqlParameter("@TransLaden40", SqlDbType.NVarChar, 15, "TransLaden40"));
            cmd.Parameters.Add(new SqlParameter("@TransLaden45", SqlDbType.NVarChar, 15, "TransLaden45"));

            cmd.Parameters.Add(new SqlParameter("@RestowBerth20", SqlDbType.NVarChar, 15, "RestowBerth20"));
            cmd.Parameters.Add(new SqlParameter("@RestowBerth40", SqlDbType.NVarChar, 15, "RestowBerth40"));
            cmd.Parameters.Add(new SqlParameter("@RestowBerth45", SqlDbType.NVarChar, 15, "RestowBerth45"));
            cmd.Parameters.Add(new SqlParameter("@RestowVsl20", SqlDbType.NVarChar, 15, "RestowVsl20"));
            cmd.Parameters.Add(new SqlParameter("@RestowVsl40", SqlDbType.NVarChar, 15, "RestowVsl40"));
            cmd.Parameters.Add(new SqlParameter("@RestowVsl45", SqlDbType.NVarChar, 15, "RestowVsl45"));
            cmd.Parameters.Add(new SqlParameter("@RestowCY20", SqlDbType.NVarChar, 15, "RestowCY20"));
            cmd.Parameters.Add(new SqlParameter("@RestowCY40", SqlDbType.NVarChar, 15, "RestowCY40"));
            cmd.Parameters.Add(new SqlParameter("@RestowCY45", SqlDbType.NVarChar, 15, "RestowCY45"));

            cmd.Parameters.Add(new SqlParameter("@OOGDischarge20", SqlDbType.NVarChar, 15, "OOGDischarge20"));
            cmd.Parameters.Add(new SqlParameter("@OOGDischarge40", SqlDbType.NVarChar, 15, "OOGDischarge40"));
            cmd.Parameters.Add(new SqlParameter("@OOGDischarge45", SqlDbType.NVarChar, 15, "OOGDischarge45"));
            cmd.Parameters.Add(new SqlParameter("@OOGLoading20", SqlDbType.NVarChar, 15, "OOGLoading20"));
            cmd.Parameters.Add(new SqlParameter("@OOGLoading40", SqlDbType.NVarChar, 15, "OOGLoading40"));
            cmd.Parameters.Add(new SqlParameter("@OOGLoading45", SqlDbType.NVarChar, 15, "OOGLoading45"));

            // Hatch goes as Int. The container figure and the hour and rate values go as 8-byte
            // Float.
            cmd.Parameters.Add(new SqlParameter("@Hatch", SqlDbType.Int, 4, "Hatch"));
            cmd.Parameters.Add(new SqlParameter("@UnCont", SqlDbType.Float, 8, "UnCont"));
            cmd.Parameters.Add(new SqlParameter("@GrossWrkHrs", SqlDbType.Float, 8, "GrossWrkHrs"));
            cmd.Parameters.Add(new SqlParameter("@NettWrkHrs", SqlDbType.Float, 8, "NettWrkHrs"));
            cmd.Parameters.Add(new SqlParameter("@DelayHrs", SqlDbType.Float, 8, "DelayHrs"));
            cmd.Parameters.Add(new SqlParameter("@GrossRate", SqlDbType.Float, 8, "GrossRate"));
            cmd.Parameters.Add(new SqlParameter("@NettRate", SqlDbType.Float, 8, "NettRate"));

            // Voucher audit fields: the two user fields and ContAgent are limited to 10
            // characters, and VouPrinted is sent as a Bit.
            cmd.Parameters.Add(new SqlParameter("@VoucheredOn", SqlDbType.DateTime, 8, "VoucheredOn"));
            cmd.Parameters.Add(new SqlParameter("@VoucheredBy", SqlDbType.NVarChar, 10, "VoucheredBy"));
            cmd.Parameters.Add(new SqlParameter("@VouPrinted", SqlDbType.Bit, 1, "VouPrinted"));
            cmd.Parameters.Add(new SqlParameter("@VouPrintedOn", SqlDbType.DateTime, 8, "VouPrintedOn"));
            cmd.Parameters.Add(new SqlParameter("@VouPrintedBy", SqlDbType.NVarChar, 10, "VouPrintedBy")); 
            cmd.Parameters.Add(new SqlParameter("@ContAgent", SqlDbType.NVarChar,10, "ContAgent"));

            // The DG1 to DG3 counts follow the same NVarChar(15) pattern per size as the movement
            // counts above.
            cmd.Parameters.Add(new SqlParameter("@DG1_20", SqlDbType.NVarChar, 15, "DG1_20"));
            cmd.Parameters.Add(new SqlParameter("@DG1_40", SqlDbType.NVarChar, 15, "DG1_40"));
            cmd.Parameters.Add(new SqlParameter("@DG1_45", SqlDbType.NVarChar, 15, "DG1_45"));
            cmd.Parameters.Add(new SqlParameter("@DG2_20", SqlDbType.NVarChar, 15, "DG2_20"));
            cmd.Parameters.Add(new SqlParameter("@DG2_40", SqlDbType.NVarChar, 15, "DG2_40"));
            cmd.Parameters.Add(new SqlParameter("@DG2_45", SqlDbType.NVarChar, 15, "DG2_45"));
            cmd.Parameters.Add(new SqlParameter("@DG3_20", SqlDbType.NVarChar, 15, "DG3_20"));
            cmd.Parameters.Add(new SqlParameter("@DG3_40", SqlDbType.NVarChar, 15, "DG3_40"));
            cmd.Parameters.Add(new SqlParameter("@DG3_45", SqlDbType.NVarChar, 15, "DG3_45"));
        }
        #endregion
    } 
}
