/*
 * Builds SQL SELECT text for inquiries on vessel calls, hatch and delay records, berth performance
 * vouchers, container cycles, yard stock, gate passes and container activities. Each method passes
 * its SQL and a fixed table name to the base class OpenTable together with the shared dsUser and
 * returns OpenTable's result unchanged. Queries that reach other databases name them by fixed
 * prefixes, which are swapped for names held in the egwaydb, reftbldb and voucherdb fields. Any of
 * those fields that is null or empty is first filled from AppSettings, and the value stays on the
 * instance for later calls. Single values are quoted through SqlLiteral, while Filter and JoinMode
 * strings are inserted as they are, so callers must supply the leading keyword and spacing.
 */
#region Imports
using System;
using System.Data.SqlClient;
#endregion

namespace SolvoRio.SyriTia.Inquiry
{
    public partial class InquirySql : SolvoRio.MSSqlConnect.SqlBaseLib
    {
        #region Wics Info
        /// <summary>
        /// Loads one vessel call by its internal scn, with the trader's short name and ah_code
        /// joined through the call's sa column. The inner join drops a call whose sa has no trader
        /// profile, so the table is empty in that case.
        /// </summary>
        public bool OpenWicSCNInfo(string scn)
        {

            string sqlSelect = "SELECT s.vsl_name, s.voy_no, s.internal_scn, t.short_name, t.ah_code, s.along_site, s.atd, s.ata   FROM KPCEGATEWAY.dbo.master_scn s INNER JOIN   KPCREFTABLE.dbo.REF_TRADER_PROFILE t ON s.sa = t.trader_code   WHERE s.internal_scn ='" + SqlLiteral(scn) + "'";

            // The fallback runs only when the field is null or empty, so a database name set
            // earlier on this instance wins over configuration.
            if (egwaydb == "" || egwaydb == null) { egwaydb = System.Configuration.ConfigurationManager.AppSettings["GatewaySqlDatabase"]; }
            if (reftbldb == "" || reftbldb == null) { reftbldb = System.Configuration.ConfigurationManager.AppSettings["RefSqlDatabase"]; }

            // string.Replace is case sensitive, so only the uppercase prefixes written in the
            // query text are swapped. Both replacements must run before OpenTable, or the query
            // names the literal prefix as a database.
            sqlSelect = sqlSelect.Replace("KPCREFTABLE", reftbldb);
            sqlSelect = sqlSelect.Replace("KPCEGATEWAY", egwaydb);

            bool isOpen = base.OpenTable("WICSCNINFO", sqlSelect, ref dsUser);

            return isOpen;

        }

        /// <summary>
        /// Returns one Total row: the hatch rows with both open times set plus the rows with both
        /// close times set. Example: one row with only the open pair, one row with both pairs and
        /// one row with neither give 2 + 1 = 3. OpenFilter and CloseFilter are not read.
        /// </summary>
        public bool OpenWicOpenCloseHatch2(string scn, string OpenFilter, string CloseFilter)
        {
            string sqlSelect = "Select openCount + ( Select count(*) as closeCount From WICHATCH Where scn = '" + SqlLiteral(scn.Trim()) + "'  And StartCloseHatch Is Not Null And EndCloseHatch Is Not Null ) as Total From ( Select count(*) as openCount From WICHATCH Where scn = '" + SqlLiteral(scn.Trim()) + "' And StartOpenHatch Is Not Null And EndOpenHatch Is Not Null ) OpenHatch ";

            // Uses the same table name, WICHATCHCOUNT, as OpenWicOpenCloseHatch, so callers read
            // the count from one place whichever method they call.
            bool isOpen = base.OpenTable("WICHATCHCOUNT", sqlSelect, ref dsUser);
            
            return isOpen;

        }
        /// <summary>
        /// Counts every WICHATCH row for the trimmed scn, whatever its hatch times are. A call with
        /// no rows still returns one row with total 0.
        /// </summary>
        public bool OpenWicOpenCloseHatch(string scn, string OpenFilter, string CloseFilter)
        {
        string sqlSelect = "SELECT Count(*) as total from WICHATCH where scn='" + SqlLiteral(scn.Trim()) + "'";
   

            bool isOpen = base.OpenTable("WICHATCHCOUNT", sqlSelect, ref dsUser);
            return isOpen;
            
        }

        /// <summary>
        /// Counts the distinct (workshift, calendar day) pairs for the scn that have a rest=1
        /// record, and returns 0 when there are none. startime is rebuilt as month/day/year text,
        /// so the time of day is dropped before grouping. Example: two rest rows in one shift on
        /// one day plus one rest row on another day give 2. The scn condition sits outside the
        /// derived table, so the inner select reads the whole wicdishdr table.
        /// </summary>
        public bool Openwicdishdr(string scn)
        {
            string sqlSelect = "select isnull(sum(RestHour), 0) as RestHour " +
                            "from (SELECT scn, workshift, min(startime) as stime, 1 as RestHour " +
                            "FROM (SELECT scn, workshift, rest, (cast(datepart(mm, startime) as nvarchar) + '/' + cast(datepart(dd, " +
                            "startime) as nvarchar) + '/' + cast(datepart(yyyy, startime) as nvarchar)) as startime from wicdishdr ) derivedtbl " +
                            "where scn='" + SqlLiteral(scn.Trim()) + "' and rest=1 group by scn, workshift, startime) derivedtbl ";
            bool isOpen = base.OpenTable("wicdishdr1", sqlSelect, ref dsUser);
            return isOpen;
        }

        /// <summary>
        /// Loads delays for one scn with WorkMin worked out from start to end. DATEDIFF in minutes
        /// counts minute boundaries crossed, so 10:00 to 11:30 gives 90, and a null endtime gives a
        /// null WorkMin. Filter comes right after the WHERE condition with no separator, so it must
        /// be empty or start with a space and AND or ORDER BY.
        /// </summary>
        public bool OpenWicDelayinfo(string scn, string Filter)
        {
            string sqlSelect = "SELECT Refno, scn, code, starttime, endtime, DATEDIFF([minute], starttime, endtime) AS WorkMin " +
                          "FROM wicDelay where scn='" + SqlLiteral(scn) + "' " + Filter;
            bool isOpen = base.OpenTable("WICDELAYINFO", sqlSelect, ref dsUser);
            return isOpen;
        }

        /// <summary>
        /// Lists discharge headers joined to berth performance rows on scn, grouped by header and
        /// agent. Filter sits between the join and GROUP BY, so it must be empty or a WHERE clause.
        /// It must not refer to columns other than h.* and w.ContAgent unless they are also
        /// grouped.
        /// </summary>
        public bool OpenWicVoucher(string Filter)
        {
            string sqlSelect = "SELECT w.ContAgent, h.scn,h.refno, h.startime, h.endtime, DATEDIFF([minute], h.startime, h.endtime) AS ttlMin "+
                        "FROM wicdishdr h inner join kpcvoucher.dbo.WrkBerthPerf w on h.scn = w.scn  " + Filter + "  group by h.refno,w.ContAgent, h.scn,  h.startime, h.endtime";

            if (voucherdb == "" || voucherdb == null) { voucherdb = System.Configuration.ConfigurationManager.AppSettings["VoucherSqlDatabase"]; }

            // Only the voucher prefix is swapped here, because this query reaches no gateway or
            // reference table.
            sqlSelect = sqlSelect.Replace("kpcvoucher", voucherdb);


            bool isOpen = base.OpenTable("WICVOU", sqlSelect, ref dsUser);
            return isOpen;
        }


        /// <summary>
        /// Joins berth performance rows to vessel calls through master_scn.scn_no. The other
        /// vessel-call queries in this file, except OpenWicHdr and OpenWicHdr1, join on
        /// internal_scn, so the two key columns must not be mixed up. Filter is appended after the
        /// join and so starts the WHERE clause.
        /// </summary>
        public bool OpenWrkBerthPer(string Filter)
        {
            string sqlSelect = "SELECT w.SCN,VoucherNo,s.vsl_name, s.voy_no, s.along_site, s.atd,w.ContAgent " +
                      "From kpcvoucher.dbo.WrkBerthPerf w inner join KPCEGATEWAY.dbo.master_scn s on (w.scn=s.scn_no) " + Filter;


            if (egwaydb == "" || egwaydb == null) { egwaydb = System.Configuration.ConfigurationManager.AppSettings["GatewaySqlDatabase"]; }
            if (voucherdb == "" || voucherdb == null) { voucherdb = System.Configuration.ConfigurationManager.AppSettings["VoucherSqlDatabase"]; }

            sqlSelect = sqlSelect.Replace("kpcvoucher", voucherdb);
            sqlSelect = sqlSelect.Replace("KPCEGATEWAY", egwaydb);

            bool isOpen = base.OpenTable("BerthPer", sqlSelect, ref dsUser);
            return isOpen;
        }

        /// <summary>
        /// Lists each distinct scn that has discharge headers and a matching vessel call but does
        /// not yet appear in the berth performance table. The NOT IN test is part of the ON clause,
        /// so Filter, appended after it, must begin with WHERE when it is used. The inner-joined
        /// subquery yields no null scn, so the NOT IN test is not emptied by null values.
        /// </summary>
        public bool OpenWicHdr(string Filter)
        {
            string sqlSelect = "SELECT distinct w.SCN,s.vsl_name, s.voy_no, s.along_site, s.atd " +
                        "From Wicdishdr w  inner join KPCEGATEWAY.dbo.master_scn s on (w.scn=s.scn_no)  " +
                        "AND w.scn NOT IN(SELECT w.SCN FROM kpcvoucher.dbo.WrkBerthPerf w  INNER JOIN KPCEGATEWAY.dbo.master_scn s ON (w.scn = s.scn_no)) " + Filter;

            if (egwaydb == "" || egwaydb == null) { egwaydb = System.Configuration.ConfigurationManager.AppSettings["GatewaySqlDatabase"]; }
            if (voucherdb == "" || voucherdb == null) { voucherdb = System.Configuration.ConfigurationManager.AppSettings["VoucherSqlDatabase"]; }

            // Both prefixes are swapped in the whole string, including inside the NOT IN subquery,
            // which uses the same prefixes.
            sqlSelect = sqlSelect.Replace("kpcvoucher", voucherdb);
            sqlSelect = sqlSelect.Replace("KPCEGATEWAY", egwaydb);


            bool isOpen = base.OpenTable("Wicdishdr", sqlSelect, ref dsUser);
            return isOpen;
        }

        /// <summary>
        /// Lists every distinct scn with discharge headers and a matching vessel call, with no
        /// voucher exclusion and no filter. It uses its own table name, Wicdishdrs, so it does not
        /// overwrite what OpenWicHdr loads.
        /// </summary>
        public bool OpenWicHdr1()
        {
            string sqlSelect = "SELECT distinct w.SCN,s.vsl_name, s.voy_no, s.along_site, s.atd " +
                        "From Wicdishdr w inner join KPCEGATEWAY.dbo.master_scn s on (w.scn=s.scn_no) ";


            if (egwaydb == "" || egwaydb == null) { egwaydb = System.Configuration.ConfigurationManager.AppSettings["GatewaySqlDatabase"]; }


            sqlSelect = sqlSelect.Replace("KPCEGATEWAY", egwaydb);


            bool isOpen = base.OpenTable("Wicdishdrs", sqlSelect, ref dsUser);
            return isOpen;
        }

        /// <summary>
        /// Loads berth performance rows whose VoucherNo equals the literal in the query, under the
        /// same table name as LoadWrkBerthPer1.
        /// </summary>
        public bool LoadWrkBerthPer()
        {
            string sqlSelect = "SELECT * From kpcvoucher.dbo.WrkBerthPerf  Where VoucherNo=''";

            if (voucherdb == "" || voucherdb == null) { voucherdb = System.Configuration.ConfigurationManager.AppSettings["VoucherSqlDatabase"]; }

            sqlSelect = sqlSelect.Replace("kpcvoucher", voucherdb);

            bool isOpen = base.OpenTable("WrkBerthPerf", sqlSelect, ref dsUser);
            return isOpen;

        }

        /// <summary>
        /// The Filter argument is used as a single scn value, quoted through SqlLiteral, not as a
        /// SQL fragment. Results go to WrkBerthPerf1 so they sit apart from the WrkBerthPerf table
        /// loaded by the other two loaders.
        /// </summary>
        public bool LoadWrkBerthPertest(string Filter)
        {
            string sqlSelect = "SELECT * From kpcvoucher.dbo.WrkBerthPerf  Where scn ='" + SqlLiteral(Filter) + "'";

            if (voucherdb == "" || voucherdb == null) { voucherdb = System.Configuration.ConfigurationManager.AppSettings["VoucherSqlDatabase"]; }

            sqlSelect = sqlSelect.Replace("kpcvoucher", voucherdb);

            bool isOpen = base.OpenTable("WrkBerthPerf1", sqlSelect, ref dsUser);
            return isOpen;

        }
        

        /// <summary>
        /// Loads the berth performance rows for one voucher number under WrkBerthPerf, the same
        /// name LoadWrkBerthPer uses.
        /// </summary>
        public bool LoadWrkBerthPer1(string filter)
        {
            string sqlSelect = "SELECT * From kpcvoucher.dbo.WrkBerthPerf  Where VoucherNo='" + SqlLiteral(filter) + "'";

            if (voucherdb == "" || voucherdb == null) { voucherdb = System.Configuration.ConfigurationManager.AppSettings["VoucherSqlDatabase"]; }

            sqlSelect = sqlSelect.Replace("kpcvoucher", voucherdb);

            bool isOpen = base.OpenTable("WrkBerthPerf", sqlSelect, ref dsUser);
            return isOpen;

        }

        /// <summary>
        /// Gathers the container agents named on either import or export items for one scn. UNION
        /// removes duplicates across both sides, so an agent on both lists appears once. This query
        /// uses only the current database, so no prefix is swapped.
        /// </summary>
        public bool LoadContAgent(string Filter)
        {

            string sqlSelect = " SELECT DISTINCT contAgent FROM ImportItem WHERE     scn ='" +
                 SqlLiteral(Filter) + "' UNION " +
                 "(SELECT DISTINCT contAgent FROM ExportItem WHERE     (scn ='" + SqlLiteral(Filter) + "'))";

            bool isOpen = base.OpenTable("ContAgent", sqlSelect, ref dsUser);
            return isOpen;
        }

        /// <summary>
        /// Builds the reference database name straight into the text from reftbldb as it currently
        /// holds, with no configuration fallback in this method. A filled value comes from an
        /// earlier call on this instance or from code outside this file.
        /// </summary>
        public bool LoadTraderProfile(string Filter)
        {

            string sqlSelect = " Select distinct(trader_code) as Code, trader_name from " + reftbldb + ".dbo.REF_TRADER_PROFILE where trader_code='" + SqlLiteral(Filter) + "'";

            bool isOpen = base.OpenTable("TraderProfile", sqlSelect, ref dsUser);
            return isOpen;
        }

        #endregion

        /// <summary>
        /// Lists containers currently in the yard with the vessel call, operator name and container
        /// type, using outer joins so that a container with no vessel, trader or container record
        /// is still listed. The last fragment ends at k.containerno with no space, so Filter must
        /// be empty or start with a space.
        /// </summary>
        public bool OpenTCardImp(string Filter)
        {
            string sqlSelect = "SELECT i.containerno, i.cylocation, i.operator + ' ' + t.trader_name AS Operator, '' AS importer, i.scn, s.vsl_name, s.vsl_id,"
                     + "s.ata, i.status AS contstatus, i.[size],k.type AS contType, i.datein FROM  contCurrentCY i LEFT OUTER JOIN KPCEGATEWAY.dbo.master_scn s ON i.scn = s.internal_scn "
                     + "LEFT OUTER JOIN KPCREFTABLE.dbo.REF_TRADER_PROFILE t ON i.operator = t.trader_code "
                     + "LEFT OUTER JOIN container k ON i.containerno = k.containerno"
                     + Filter;

            if (egwaydb == "" || egwaydb == null) { egwaydb = System.Configuration.ConfigurationManager.AppSettings["GatewaySqlDatabase"]; }
            if (reftbldb == "" || reftbldb == null) { reftbldb = System.Configuration.ConfigurationManager.AppSettings["RefSqlDatabase"]; }

            sqlSelect = sqlSelect.Replace("KPCEGATEWAY", egwaydb);
            sqlSelect = sqlSelect.Replace("KPCREFTABLE", reftbldb);

            bool isOpen = base.OpenTable("TCARDIMP", sqlSelect, ref dsUser);
            return isOpen;

        }

        /// <summary>
        /// Lists container cycles with the inbound and outbound vessel, each looked up separately
        /// by c.scn and c.scnout, and the agent short name. The inner join to Inward drops a cycle
        /// with no inward record. Filter comes before ORDER BY, so it must be empty or a WHERE
        /// clause.
        /// </summary>
        public bool OpenContCycleHis(string Filter)
        {
            string sqlSelect = "SELECT  c.containerno,i.contsize,i.operator,t.Short_name as contAgent,c.datestart,c.scn,s.vsl_name AS VeslIn,c.scnout,c.dateend, s1.vsl_name AS VeslOut,c.cycleno "
                    + "   FROM cycle c INNER JOIN Inward i ON c.cycleno = i.cycleno LEFT OUTER JOIN "
                    + " KPCEGATEWAY.dbo.master_scn s ON c.scn = s.internal_scn LEFT OUTER JOIN " 
		            + " KPCEGATEWAY.dbo.master_scn s1 ON c.scnout = s1.internal_scn LEFT OUTER JOIN "  
		            + "  KPCREFTABLE.dbo.REF_TRADER_PROFILE t ON i.contagent = t.trader_code "
                    + Filter
                    + " order by c.containerno ";
            
            if (egwaydb == "" || egwaydb == null) { egwaydb = System.Configuration.ConfigurationManager.AppSettings["GatewaySqlDatabase"]; }
            if (reftbldb == "" || reftbldb == null) { reftbldb = System.Configuration.ConfigurationManager.AppSettings["RefSqlDatabase"]; }

            sqlSelect = sqlSelect.Replace("KPCEGATEWAY", egwaydb);
            sqlSelect = sqlSelect.Replace("KPCREFTABLE", reftbldb);

            bool isOpen = base.OpenTable("CONTCYCLE", sqlSelect, ref dsUser);
            return isOpen;

        }

        /// <summary>
        /// Loads the vessel details for one cycle. master_scn and REF_TRADER_PROFILE are each
        /// joined twice, once for the inbound call and once for the outbound call, so that both
        /// sides' ship agent names appear in one row. Outer joins leave the outbound columns null
        /// while c.scnout is not set.
        /// </summary>
        public bool OpenContCycleVlsDetails(string cycleno)
        {
            string sqlSelect = "SELECT c.containerno, c.scn, s.vsl_name AS VeslIn, c.scnout, c.dateend, s1.vsl_name AS VeslOut, s.vsl_id, s.ata, s.atd, s.sa," +
                                "s1.vsl_id AS Vslidout, s1.ata AS AtaOut, s1.atd AS AtdOut, s1.sa AS SaOut,t1.trader_name as SAIN,t2.trader_name as SAOUTNAME" +
                                        " FROM   cycle c INNER JOIN" +
                                             " Inward i ON c.cycleno = i.cycleno LEFT OUTER JOIN" +
                                             " KPCEGATEWAY.dbo.master_scn s ON c.scn = s.internal_scn LEFT OUTER JOIN" +
                                             " KPCEGATEWAY.dbo.master_scn s1 ON c.scnout = s1.internal_scn LEFT OUTER JOIN" +
                                             " KPCREFTABLE.dbo.REF_TRADER_PROFILE t1 ON s.sa = t1.trader_code LEFT OUTER JOIN" +
                                             " KPCREFTABLE.dbo.REF_TRADER_PROFILE t2 ON s1.sa = t2.trader_code "+
                                " Where (c.cycleno ='" + SqlLiteral(cycleno) + "')";

            if (egwaydb == "" || egwaydb == null) { egwaydb = System.Configuration.ConfigurationManager.AppSettings["GatewaySqlDatabase"]; }
            if (reftbldb == "" || reftbldb == null) { reftbldb = System.Configuration.ConfigurationManager.AppSettings["RefSqlDatabase"]; }

            sqlSelect = sqlSelect.Replace("KPCEGATEWAY", egwaydb);
            sqlSelect = sqlSelect.Replace("KPCREFTABLE", reftbldb);

            bool isOpen = base.OpenTable("CONTCYCLEVLSDTLS", sqlSelect, ref dsUser);
            return isOpen;

        }

        /// <summary>
        /// Loads one cycle with its container record and the inward and outward movement. The
        /// outward columns and AgentName2 stay null while the cycle has no Outward row. Only the
        /// reference prefix is swapped because the query reads no gateway table.
        /// </summary>
        public bool OpenContCycleDetails(string cycleno)
        {
            string sqlSelect = "SELECT  e.cycleno, e.containerno, c.[size], c.height, c.width, c.type, c.operator, i.contAgent, i.contStatus, i.datein, t1.trader_name AS AgentName, "+
                        "        o.contAgent AS agentout, o.contStatus AS Statusout, o.dateout, t2.trader_name AS AgentName2 FROM "+
                        "        cycle e INNER JOIN  "+
                        "                      container c ON e.containerno = c.containerno LEFT OUTER JOIN "+
                        "                      Inward i ON e.cycleno = i.cycleno LEFT OUTER JOIN "+
                        "                      Outward o ON e.cycleno = o.cycleno LEFT OUTER JOIN "+
                        "                      KPCREFTABLE.dbo.REF_TRADER_PROFILE t1 ON i.contAgent = t1.trader_code LEFT OUTER JOIN "+
                        "                      KPCREFTABLE.dbo.REF_TRADER_PROFILE t2 ON o.contAgent = t2.trader_code WHERE   (e.cycleno ='" + SqlLiteral(cycleno) + "')";

            if (reftbldb == "" || reftbldb == null) { reftbldb = System.Configuration.ConfigurationManager.AppSettings["RefSqlDatabase"]; }

            sqlSelect = sqlSelect.Replace("KPCREFTABLE", reftbldb);

            bool isOpen = base.OpenTable("CONTCYCLEDTLS", sqlSelect, ref dsUser);
            return isOpen;

        }

        /// <summary>
        /// Lists activities with code description, vessel, agents, bill of lading and booking
        /// references. The transhipment and restow flags read importitem for activity '01' and
        /// exportitem for '05'. Any other code, or no matching item, gives 'No' through the ELSE
        /// branch or ISNULL. Each flag subquery must find at most one item per scn and container,
        /// or SQL Server rejects the query. Filter sits before ORDER BY.
        /// </summary>
        public bool OpenActivityTable(string Filter)
        {
            string sqlSelect = "SELECT a.scn,s.vsl_name,a.containerno,a.cylocation, a.[date], a.activity + '-'+ c.Description AS Expr1, a.[size], a.contStatus, a.operator, t1.Short_name,t2.short_name, a.remark,a.cycleno "
                    + ", "
                    + "isnull(case (a.activity) when ('01') then (select case (transhipment) when 1 then 'Yes' else 'No' end as transhipment from importitem where scn=a.scn and containerno=a.containerno) "
                    + "when ('05') then (select case (transhipment) when 1 then 'Yes' else 'No' end as transhipment from exportitem where scn=a.scn and containerno=a.containerno) else 'No' end, 'No') as transhipment "
                    + ", "
                    + "isnull(case (a.activity) when ('01') then (select case (restow) when 1 then 'Yes' else 'No' end as restow from importitem where scn=a.scn and containerno=a.containerno) "
                    + "when ('05') then (select case (restow) when 1 then 'Yes' else 'No' end as restow from exportitem where scn=a.scn and containerno=a.containerno) else 'No' end, 'No') as restow "
                    +", i.masterbl as BL_No, e.BookRefNo as RefNo "
                    + "FROM   contActivities a INNER JOIN KPCREFTABLE.dbo.ActivityCode c ON a.activity = c.Code   LEFT OUTER JOIN KPCEGATEWAY.dbo.master_scn s ON a.scn = s.internal_scn "
                    + "  LEFT OUTER JOIN MANIFEST i ON a.scn = i.scn and a.containerno = i.containerno "
                    + "  LEFT OUTER JOIN ISDDOC e ON a.scn = e.scn and a.containerno = e.containerno "
                    + "  LEFT OUTER JOIN KPCREFTABLE.dbo.REF_TRADER_PROFILE t1 ON a.shipAgent = t1.trader_code  LEFT OUTER JOIN KPCREFTABLE.dbo.REF_TRADER_PROFILE t2 ON a.contAgent = t2.trader_code "
                    + Filter
                    + " ORDER BY a.[date], a.containerno ASC ";

            if (egwaydb == "" || egwaydb == null) { egwaydb = System.Configuration.ConfigurationManager.AppSettings["GatewaySqlDatabase"]; }
            if (reftbldb == "" || reftbldb == null) { reftbldb = System.Configuration.ConfigurationManager.AppSettings["RefSqlDatabase"]; }

            sqlSelect = sqlSelect.Replace("KPCEGATEWAY", egwaydb);
            sqlSelect = sqlSelect.Replace("KPCREFTABLE", reftbldb);

            bool isOpen = base.OpenTable("ACTIVITY", sqlSelect, ref dsUser);
            return isOpen;
        }

        /// <summary>
        /// Loads the last seven days of activities without a caller filter, under the same ACTIVITY
        /// table name as the filtered overload. The cutoff is now minus seven days with the time
        /// written as 00:00, so it is midnight at the start of that day. The strict greater-than
        /// leaves out rows stamped exactly at that midnight. The month is formatted as a
        /// culture-dependent abbreviation, so the server must be able to parse it.
        /// </summary>
        public bool OpenActivityTable()
        {
            TimeSpan backdate = new TimeSpan(7, 0, 0, 0, 0);
            DateTime daysbackDT = DateTime.Now.Subtract(backdate);


            string sqlSelect = "SELECT  a.scn, s.vsl_name, a.containerno, a.cylocation, a.[date], a.activity + '-' + c.Description AS Expr1, a.[size], a.contStatus,        a.operator, a.shipAgent, a.remark, a.cylocation,a.cycleno FROM   contActivities a INNER JOIN KPCREFTABLE.dbo.ActivityCode c ON a.activity = c.Code LEFT OUTER JOIN  KPCEGATEWAY.dbo.master_scn s ON a.scn = s.internal_scn " +
                        "Where a.[date] > '" + daysbackDT.ToString("dd/MMM/yy 00:00") + "'  ORDER BY a.[date] ASC ";

            if (egwaydb == "" || egwaydb == null) { egwaydb = System.Configuration.ConfigurationManager.AppSettings["GatewaySqlDatabase"]; }
            if (reftbldb == "" || reftbldb == null) { reftbldb = System.Configuration.ConfigurationManager.AppSettings["RefSqlDatabase"]; }

            sqlSelect = sqlSelect.Replace("KPCEGATEWAY", egwaydb);
            sqlSelect = sqlSelect.Replace("KPCREFTABLE", reftbldb);

            bool isOpen = base.OpenTable("ACTIVITY", sqlSelect, ref dsUser);
            return isOpen;
        }


        /// <summary>
        /// Lists containers currently in the yard with location type, container type, agents and
        /// the days since arrival. DATEDIFF in days counts date boundaries, so a container in since
        /// 23:00 yesterday already shows 1. The locationCY subquery is distinct per container,
        /// block and type, so a container with two such rows is listed twice despite the outer
        /// DISTINCT.
        /// </summary>
        public bool OpenContInYardTable(string Filter)
        {
            string sqlSelect = "SELECT DISTINCT a.scn, a.containerno as contNo,a.cylocation as yardloc, a.datein, y.type, a.[size],k.Type," 
                       +" a.Status,a.Tonnage, "
                      + "        a.operator, t.short_name as ShipAgent,t1.short_name as ContAgent,a.custom,a.restow,a.transhipment,"
                      + "        a.DGClass as DLCLASS, DATEDIFF(dd, a.datein, GETDATE()) AS DayLen, a.cycleno,s.vsl_name "
                      + " FROM   contCurrentCy a "
		              + "		 Inner join (select distinct containerNo, block, type from locationCY) y on y.containerNo=a.containerNo "
                      + "      INNER JOIN Container k ON a.containerno = k.containerno  "
                      + "        left outer join kpcreftable.dbo.ref_trader_profile t on a.shipagent=t.trader_code "
                      + "        left outer join kpcreftable.dbo.ref_trader_profile t1 on a.contAgent=t1.trader_code "
                      + "        LEFT OUTER JOIN KPCEGATEWAY.dbo.master_scn s ON a.scn = s.internal_scn "
                      + Filter
                      + "		ORDER BY a.cylocation DESC";

            if (egwaydb == "" || egwaydb == null) { egwaydb = System.Configuration.ConfigurationManager.AppSettings["GatewaySqlDatabase"]; }
            sqlSelect = sqlSelect.Replace("KPCEGATEWAY", egwaydb);
            
            if (reftbldb == "" || reftbldb == null) { reftbldb = System.Configuration.ConfigurationManager.AppSettings["RefSqlDatabase"]; }
            // The reference prefix is written in lowercase in this query, so it is replaced with
            // the lowercase pattern. An uppercase pattern would not match because Replace is case
            // sensitive.
            sqlSelect = sqlSelect.Replace("kpcreftable", reftbldb);

            
            bool isOpen = base.OpenTable("CONTYARDITM", sqlSelect, ref dsUser);
            return isOpen;


        }

        /// <summary>
        /// Like OpenContInYardTable, but it keeps only containers whose cylocation appears in
        /// oprtyard. It takes the arrival date and transport mode from the inward record, so a
        /// container with no matching inward row is dropped. DayLen counts days from that inward
        /// date.
        /// </summary>
        public bool OpenContInOthersYardTable(string Filter)
        {
            string sqlSelect = "SELECT a.scn, a.containerno as contNo,a.cylocation as yardloc,c.dateIn,c.transMode, a.[size],k.Type,a.Status,a.Tonnage, "
                      + "        a.operator, t.short_name as ShipAgent,t1.short_name as ContAgent,a.custom,a.restow,a.transhipment,"
                      + "        a.DGClass as DLCLASS, DATEDIFF(dd, c.datein, GETDATE()) AS DayLen, a.cycleno,s.vsl_name "
                      + "  FROM   contCurrentCy a "
		              + "		INNER JOIN (select distinct cylocation from oprtyard) opr ON opr.cylocation = a.cylocation "
		              + "		INNER JOIN inward c ON a.inwardno = c.inwardno "
                      + "        INNER JOIN Container k ON a.containerno = k.containerno  "
                      + "        left outer join kpcreftable.dbo.ref_trader_profile t on a.shipagent=t.trader_code "
                      + "        left outer join kpcreftable.dbo.ref_trader_profile t1 on a.contAgent=t1.trader_code "
                      + "        LEFT OUTER JOIN KPCEGATEWAY.dbo.master_scn s ON a.scn = s.internal_scn "
                      + Filter
                      + "       ORDER BY a.cylocation DESC";

            if (egwaydb == "" || egwaydb == null) { egwaydb = System.Configuration.ConfigurationManager.AppSettings["GatewaySqlDatabase"]; }
            sqlSelect = sqlSelect.Replace("KPCEGATEWAY", egwaydb);
            
            if (reftbldb == "" || reftbldb == null) { reftbldb = System.Configuration.ConfigurationManager.AppSettings["RefSqlDatabase"]; }
            sqlSelect = sqlSelect.Replace("kpcreftable", reftbldb);

            
            bool isOpen = base.OpenTable("CONTOTHERYARDITM", sqlSelect, ref dsUser);
            return isOpen;


        }

        /// <summary>
        /// A lighter current-yard list joined only to inward, with no lookups in other databases,
        /// so no prefix substitution is needed. Filter follows the join and so starts the WHERE
        /// clause.
        /// </summary>
        public bool OpenContInOtherYardTable(string Filter)
        {

            string sqlSelect = "SELECT a.scn, a.containerno,a.cylocation,c.dateIn,c.transMode, a.[size], a.Status,a.Tonnage, "
                      + "        a.operator, a.shipAgent, a.cylocation,a.cycleno "
                      + " FROM   contCurrentCy a INNER JOIN inward c ON a.inwardno = c.inwardno "
                      + Filter;

            bool isOpen = base.OpenTable("CONTINYARD", sqlSelect, ref dsUser);
            return isOpen;


        }

        /// <summary>
        /// Lists gate passes with the haulier's short name. The outer join keeps a pass whose
        /// haulier has no profile, with a null name.
        /// </summary>
        public bool OpenGateInOutTable(string Filter)
        {
            string sqlSelect = "SELECT g.scn,g.gatepassno,g.dateissue,g.gateType,g.checkinon,g.containerno,g.contStatus,g.size,g.iid_refno,g.custregno,t.Short_name as haulier,g.vehicleno,g.checkby "
                       + " From GATEPASS g LEFT outer join KPCREFTABLE.dbo.REF_TRADER_PROFILE t on t.trader_code=g.haulier "
                       + Filter;


            if (reftbldb == "" || reftbldb == null) { reftbldb = System.Configuration.ConfigurationManager.AppSettings["RefSqlDatabase"]; }
            sqlSelect = sqlSelect.Replace("KPCREFTABLE", reftbldb);


            bool isOpen = base.OpenTable("GATEPASS", sqlSelect, ref dsUser);
            return isOpen;


        }

        /// <summary>
        /// Lists only checked-in gate passes, ordered by gate type and then check-in time. Filter
        /// follows the checkedin condition, so it must start with AND. It is followed directly by
        /// ORDER BY, so a non-empty Filter must end with a space. Results share the GATEPASS table
        /// name with OpenGateInOutTable.
        /// </summary>
        public bool OpenDailyGateInOutTable(string Filter)
        {
            string sqlSelect = "SELECT g.checkinOn, g.gateType, g.containerno, g.contstatus AS status, g.[size], g.location, g.gatepassno, g.haulier, t.trader_name,g.Tonnage "
                        + "  FROM  gatepass g LEFT OUTER JOIN KPCREFTABLE.dbo.REF_TRADER_PROFILE t ON g.haulier = t.trader_code "
                        + " WHERE (g.checkedin = 1) " 
                        + Filter
                        + "ORDER BY g.gateType, g.checkinOn ";

            if (reftbldb == "" || reftbldb == null) { reftbldb = System.Configuration.ConfigurationManager.AppSettings["RefSqlDatabase"]; }
            sqlSelect = sqlSelect.Replace("KPCREFTABLE", reftbldb);


            bool isOpen = base.OpenTable("GATEPASS", sqlSelect, ref dsUser);
            return isOpen;
        }



        /// <summary>
        /// Lists import items with the ship agent from their header. The inner join on both refno
        /// and scn drops items that have no header for that pair.
        /// </summary>
        public bool OpenImportTable(string Filter)
        {

            string sqlSelect = "SELECT i.refno, i.scn, i.containerno, i.contStatus as Status, i.[size], i.tonnage, h.shipAgent, i.Operator, i.importer, i.hblno, i.unloadon "
                       + "FROM   ImportItem i INNER JOIN "
                       + "       importhdr h ON i.refno = h.refno AND i.scn = h.SCN "
                       + Filter;



            bool isOpen = base.OpenTable("IMPORTITEM", sqlSelect, ref dsUser);
            return isOpen;

        }

        /// <summary>
        /// Export counterpart of OpenImportTable: items are inner-joined to Exporthdr on refno and
        /// scn.
        /// </summary>
        public bool OpenExportItem(string Filter)
        {

            string sqlSelect = "SELECT i.refno, i.scn, i.containerno, i.contStatus as Status,i.size,i.tonnage,h.shipAgent, i.Operator, "
                        + " i.Exporter,isdno,i.loadon " 
                        + " FROM ExportItem i INNER JOIN "
                        + " Exporthdr h ON i.refno = h.refno AND i.scn = h.SCN "                       
                        + Filter;



            bool isOpen = base.OpenTable("EXPORTITEM", sqlSelect, ref dsUser);
            return isOpen;

        }

        /// <summary>
        /// Sends two statements in one batch: every locationBlock row, then only the block column.
        /// Both are ordered by block and passed under the single LOCATION name.
        /// </summary>
        public bool OpenLocation()
        {
            string sqlSelect = "SELECT * from locationBlock order by block; Select block from locationBlock order by block";
            bool isOpen = base.OpenTable("LOCATION", sqlSelect, ref dsUser);
            return isOpen;
        }


        /// <summary>
        /// Lists the import items of one scn with their crane pick details. JoinMode supplies the
        /// join kind placed before JOIN, for example LEFT OUTER or INNER. With LEFT OUTER, items
        /// not yet picked appear with null pick columns. With INNER, only picked items appear.
        /// Filter goes inside the WIC subquery after the crane-operator join, so it narrows the
        /// picks, not the items.
        /// </summary>
        public bool OpenWicDiscStatus(string Scn, string Filter, string JoinMode)
        {
            string sqlSelect = "SELECT i.containerno, i.contStatus, i.[size], i.contType, i.tonnage, i.Operator, i.contAgent, i.importer, i.stowage, w.name, w.datepick, i.wicpicked, w.restowb, w.restowv,w.restowY,w.driver "
                        + "FROM   ImportItem i "
                        + JoinMode
                        + " JOIN       (SELECT refno, scn, containerno, datepick, c.name, w.restowb, w.restowv, w.restowY, w.driver "
                        + "           FROM  WIC w INNER JOIN "
                        + "         craneOperator c ON w.craneoprt = c.code "
                        + Filter
                        + ") w ON i.refno = w.refno AND i.scn = w.scn AND i.containerno = w.containerno "
                        + "Where i.scn='" + SqlLiteral(Scn)
                        + "'";

            bool isOpen = base.OpenTable("WICDISCSTAT", sqlSelect, ref dsUser);

            return isOpen;
        }


        /// <summary>
        /// Export counterpart of OpenWicDiscStatus. exporter is aliased as importer and the table
        /// name WICDISCSTAT is the same, so callers can read discharge and load results with one
        /// column layout.
        /// </summary>
        public bool OpenWicLoadStatus(string Scn, string Filter, string JoinMode)
        {
            string sqlSelect = "SELECT i.containerno, i.contStatus, i.[size], i.contType, i.tonnage, i.Operator, i.contAgent, i.exporter as importer, i.stowage, w.name, w.datepick, i.wicpicked, w.restowb, w.restowv, w.restowY, w.driver "
                       + "FROM   ExportItem i "
                       + JoinMode
                       + " JOIN       (SELECT refno, scn, containerno, datepick, c.name, w.restowb, w.restowv, w.restowY, w.driver "
                       + "           FROM  WIC w INNER JOIN "
                       + "         craneOperator c ON w.craneoprt = c.code "
                       + Filter
                       + ") w ON i.refno = w.refno AND i.scn = w.scn AND i.containerno = w.containerno "
                       + "Where i.scn='" + SqlLiteral(Scn)
                       + "'";

           bool isOpen = base.OpenTable("WICDISCSTAT", sqlSelect, ref dsUser);

           return isOpen;
        }


        /// <summary>
        /// Loads the import header with vessel details as SKIHdr, then the pick list as WICLIST.
        /// The pick list batch has two statements: items outer-joined to WIC, narrowed by Filter,
        /// and then the ImportHdr rows for the scn. The &amp;&amp; stops after a failed SKIHdr
        /// load, so WICLIST is not requested and false is returned.
        /// </summary>
        public bool OpenWicCheckPrintList(string Filter,string scnno)
        {
            string sqlSelect = "SELECT i.containerno, i.cylocation, i.Operator, i.contStatus, i.[size], i.tonnage, i.hblno, i.importer, w.datepick, w.craneoprt, w.trailerno, w.driver,w.shift, i.scn,i.refno,i.wicpicked, i.contAgent, i.contType, w.restowB, w.restowV " +
                       "FROM   ImportItem i LEFT OUTER JOIN " +
                       "       WIC w ON i.containerno= w.containerno and i.scn = w.scn and i.refno=w.refno " +
                       Filter +
                       "; SELECT i.refno, i.scn,i.closed,i.closeDate,i.cancel from ImportHdr i where i.scn='" + SqlLiteral(scnno) + "'"; 

         
            string sqlSelect1 = "select refNo,SCN,shipAgentName as SA,voy_no as voyNo,vsl_id as vesselID,vsl_name as vesselName,berth_no as berthNo from importHdr i left outer join KPCEGATEWAY.dbo.master_scn s " +
                          "on i.scn = s.internal_scn  where SCN='" + SqlLiteral(scnno) +"'";



            // Only sqlSelect1 refers to the gateway database, so the swap is applied to that
            // string alone.
            if (egwaydb == "" || egwaydb == null) { egwaydb = System.Configuration.ConfigurationManager.AppSettings["GatewaySqlDatabase"]; }

            sqlSelect1 = sqlSelect1.Replace("KPCEGATEWAY", egwaydb);

            bool isOpen = base.OpenTable("SKIHdr", sqlSelect1, ref dsUser) && base.OpenTable("WICLIST", sqlSelect, ref dsUser);
            return isOpen;

        }

        /// <summary>
        /// Loads SKIHdr, then calls OpenWicCheckPrintList, which loads SKIHdr again with the same
        /// query before WICLIST. If the first load fails, the &amp;&amp; skips the call and neither
        /// later load runs. reftbldb is filled here, but none of these queries uses it.
        /// </summary>
        public bool OpenWicCheckPrintList2(string Filter, string scnno)
        {
            string sqlSelect1 = "select refNo,SCN,shipAgentName as SA,voy_no as voyNo,vsl_id as vesselID,vsl_name as vesselName,berth_no as berthNo from importHdr i left outer join KPCEGATEWAY.dbo.master_scn s " +
                          "on i.scn = s.internal_scn  where SCN='" + SqlLiteral(scnno) + "'";



            if (egwaydb == "" || egwaydb == null) { egwaydb = System.Configuration.ConfigurationManager.AppSettings["GatewaySqlDatabase"]; }
            if (reftbldb == "" || reftbldb == null) { reftbldb = System.Configuration.ConfigurationManager.AppSettings["RefSqlDatabase"]; }

            sqlSelect1 = sqlSelect1.Replace("KPCEGATEWAY", egwaydb);

            bool isOpen = base.OpenTable("SKIHdr", sqlSelect1, ref dsUser) && OpenWicCheckPrintList(Filter, scnno);
            return isOpen;

        }

        /// <summary>
        /// Doubles each single quote so that a value placed between quotes stays one SQL string
        /// literal. For example, a'b becomes a''b. Null is returned as null, which string
        /// concatenation then treats as empty text.
        /// </summary>
        private static string SqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
