/*
 * Builds SQL for berth, yard, gate, container-history and stuffing inquiries and runs it through
 * OpenTable, which loads each result under a fixed table name into the shared dsUser data set
 * (dsChk for the berth work sheet). Cross-database references use placeholder database names.
 * These are swapped for the egwaydb and reftbldb fields, each read from AppSettings only while it
 * is null or empty and then kept for later calls. Callers pass the WHERE part as a raw Filter
 * string. Several loads run a header query and then a detail query, and the detail query runs only
 * if the header load succeeds.
 */
using System;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using SolvoRio.MSSqlConnect;


namespace SolvoRio.SyriTia.Inquiry
{
    public partial class InquirySql : SqlBaseLib
    {
        //////////////////////////////
        public bool OpenWicCheckPrintList3(string Filter, string scnno)
        {
    
            // Loads two tables for the check print. SKIHdr holds the export header rows of call
            // scnno, joined to master_scn for agent, voyage, vessel and berth. WICLIST comes next.
            // The && short-circuits, so WICLIST is not loaded when SKIHdr fails, and the result is
            // true only when both load.
            string strSql;
            string strSql1;
            bool bResult;
            // Doubling each single quote keeps scnno inside its SQL literal, so AB'1 becomes
            // AB''1. A null scnno concatenates as an empty string, so the query then compares scn
            // with ''.
            string scnnoSql = scnno == null ? null : scnno.Replace("'", "''");
            // Export items are left-joined to their pick records on container, scn and refno, so
            // unpicked items still appear with null pick columns. The join to Craneoperator is an
            // inner join inside the derived table, so a pick whose operator code has no match is
            // dropped and its item also shows nulls. The statement after the semicolon selects the
            // ExportHdr rows for the same scn in the same batch.
            strSql = "SELECT i.containerno, i.cylocation, i.Operator, i.contStatus, i.[size], i.tonnage, i.isdno as hblno, i.exporter as importer, w.datepick, w.name AS craneoprt, w.trailerno, w.driver, w.shift,        i.scn, i.refno, i.wicpicked, t.trader_name AS contAgent, i.contType, w.restowB, w.restowV FROM   ExportItem i LEFT OUTER JOIN        (SELECT w.containerno, w.scn, w.refno, w.datepick, w.craneoprt, w.trailerno, w.driver, w.shift, w.restowB, w.restowV, c.name           FROM WIC w INNER JOIN                 Craneoperator c ON w.craneoprt = c.code) w ON i.containerno = w.containerno AND i.scn = w.scn AND i.refno = w.refno LEFT OUTER JOIN         KPCREFTABLE.dbo.REF_TRADER_PROFILE t ON i.contAgent = t.trader_code " + Filter + "; SELECT i.refno, i.scn,i.closed,i.closeDate,i.cancel from ExportHdr i where i.scn='" + scnnoSql + "'";
            strSql1 = "select refNo,SCN,shipAgentName as SA,voy_no as voyNo,vsl_id as vesselID,vsl_name as vesselName,berth_no as berthNo from exportHdr i left outer join KPCEGATEWAY.dbo.master_scn s on i.scn = s.internal_scn  where SCN='" + scnnoSql + "'";
     // String.Replace is case-sensitive, so only the upper-case gateway placeholder in strSql1 is
     // swapped. The field is filled from configuration only while empty and is reused by every
     // later method.
     if (egwaydb == "" || egwaydb == null)
          egwaydb = ConfigurationManager.AppSettings["GatewaySqlDatabase"];
      strSql1 = strSql1.Replace("KPCEGATEWAY", egwaydb);
      // The reference database name is resolved the same way and applied to strSql, which reaches
      // the trader profile table through that placeholder.
      if (reftbldb == "" || reftbldb == null)
          reftbldb = ConfigurationManager.AppSettings["RefSqlDatabase"];
      strSql = strSql.Replace("KPCREFTABLE", reftbldb);
 
            
      bResult = OpenTable("SKIHdr", strSql1, ref dsUser) && OpenTable("WICLIST", strSql, ref dsUser);
           
               
            

            return bResult;
        }

        //////////////////////////////
        public bool OpenWorkBerthSheet(string Filter)
        {
            string strSql;

            // Each start time is cut to month/day/year text, so GROUP BY collapses all headers of
            // one scn, shift and day into one row. stime is the minimum of that text. Filter is
            // glued to the derivedtbl alias with no space, so it must start with a space, for
            // example " WHERE scn = 'X'". It can only test scn, workshift and startime.
            strSql = "SELECT scn, workshift, min(startime) as stime FROM (SELECT scn, workshift, (cast(datepart(mm, startime) as nvarchar) + '/' + cast(datepart(dd, startime) as nvarchar) + '/' + cast(datepart(yyyy, startime) as nvarchar)) as startime from wicdishdr ) derivedtbl" + Filter +
                    " group by scn, workshift, startime ";

            // Unlike the other loads here, this result goes into dsChk rather than dsUser.
            bool bResult = OpenTable("WORKBERTHSHEET", strSql, ref dsChk);

            return bResult;
        }

        //////////////////////////////
        public bool OpenBerthPerForm(string Filter)
        {
            string strSql;

            // For each wicdishdr header, derived table i summarises WIC rows grouped by scn and
            // wicrefno. It gives counts of 20, 40 and 45 foot boxes, the first and last datepick
            // as StartTime and EndTime, RestowB counts split by mode '2' (RestowB_L) and '4'
            // (RestowB_D), and a RestowV count. Each count comes from its own left join, so a
            // group with no rows of a kind yields NULL, not 0. A header with no WIC rows keeps its
            // own columns, with every summary column NULL.
            strSql = "Select h.refno AS Refno,h.scn AS scn,h.craneno,h.craneoptr AS craneoptr,o.Name,h.workshift AS workshift,h.startime AS startWork,h.endtime AS endWork, h.openhatch AS openhatch, h.closehatch AS closehatch, h.openStart AS openStart,h.openEnd AS openEnd, h.CloseStart AS CloseStart, h.CLoseEnd AS CLoseEnd,i.StartTime, i.EndTime,i.[20],i.[40],i.[45], i.RestowB_L, i.RestowB_D, i.RestowV, h.note FROM wicdishdr h left JOIN (Select g.wicrefno, g.scn, t.StartTime, t.EndTime, i.[20], v.[40], b.[45], rbl.RestowB_L, rbd.RestowB_D, rv.RestowV FROM(Select scn, wicrefno FROM WIC GROUP BY scn, wicrefno) g LEFT OUTER JOIN (Select scn, wicrefno, COUNT(*) AS '20' FROM WIC WHERE size = 20 GROUP BY scn, wicrefno) i ON g.scn = i.scn AND g.wicrefno = i.wicrefno LEFT OUTER JOIN (Select scn, wicrefno, COUNT(*) AS '40' FROM WIC WHERE size = 40 GROUP BY scn, wicrefno) v ON g.scn = v.scn AND g.wicrefno = v.wicrefno LEFT OUTER JOIN (Select scn, wicrefno, COUNT(*) AS '45' FROM WIC WHERE size = 45 GROUP BY scn, wicrefno) b ON g.scn = b.scn AND g.wicrefno = b.wicrefno LEFT OUTER JOIN (Select scn, wicrefno, MIN(datepick) AS StartTime, MAX(datepick) AS EndTime FROM WIC GROUP BY scn, wicrefno) t ON g.scn = t.scn AND g.wicrefno = t.wicrefno LEFT OUTER JOIN (SELECT scn, wicrefno, COUNT(*) AS 'RestowB_L' FROM WIC WHERE RestowB = 1 AND mode = '2' GROUP BY scn, wicrefno) rbl ON g.scn = rbl.scn AND g.wicrefno = rbl.wicrefno LEFT OUTER JOIN (SELECT scn, wicrefno, COUNT(*) AS 'RestowB_D' FROM WIC WHERE RestowB = 1 AND mode = '4' GROUP BY scn, wicrefno) rbd ON g.scn = rbd.scn AND g.wicrefno = rbd.wicrefno LEFT OUTER JOIN (SELECT scn, wicrefno, COUNT(*) AS 'RestowV' FROM WIC WHERE Restowv = 1 GROUP BY scn, wicrefno) rv ON g.scn = rv.scn AND g.wicrefno = rv.wicrefno) i ON i.wicrefno = h.refno AND i.scn = h.scn LEFT OUTER JOIN craneOperator o ON h.craneoptr = o.code " + Filter ;

            bool bResult = OpenTable("BERTHPERFORM", strSql, ref dsUser);

            return bResult;
        }

        public bool OpenVesselBerthPerForm(string Filter)
        {
            string strSql;

            // Reads vsl_name, vsl_id, ata and atd from master_scn in the gateway database. With an
            // empty Filter every row is returned.
            strSql = "SELECT vsl_name,vsl_id, ata, atd FROM  KPCEGATEWAY.dbo.master_scn " + Filter;

            if (egwaydb == "" || egwaydb == null)
                egwaydb = ConfigurationManager.AppSettings["GatewaySqlDatabase"];
            strSql = strSql.Replace("KPCEGATEWAY", egwaydb);

            bool bResult = OpenTable("BERTHPERFORM1", strSql, ref dsUser);

            return bResult;
        }

        ///////////////////////////////////

        

        public bool OpenWicHdr2()
        {
            string strSql;
            string strSql1;

            strSql1 = "";
            // Lists each scn that has a wicdishdr header once, with vessel, voyage, along_site,
            // ata and atd. The inner join matches on scn_no rather than internal_scn and drops
            // headers that have no master row. This query takes no filter.
            strSql = "SELECT distinct w.SCN,s.vsl_name, s.voy_no, s.along_site, s.atd,s.ata From Wicdishdr w inner join KPCEGATEWAY.dbo.master_scn s on (w.scn=s.scn_no) ";

            if (egwaydb == "" || egwaydb == null)
                egwaydb = ConfigurationManager.AppSettings["GatewaySqlDatabase"];
            strSql = strSql.Replace("KPCEGATEWAY", egwaydb);

            bool bResult = OpenTable("Wicdishdr2", strSql, ref dsUser);

            return bResult;
        }
        public bool Openwicdelay(string Filter)
        {
            string strSql;
            // TotalHours holds DATEDIFF in minutes, counting the minute boundaries crossed, so a
            // delay from 08:50 to 10:05 gives 75. The master_scn row is matched on its ata equal
            // to the delay start, and none of its columns are selected. Filter can still test them
            // through alias m.
            strSql = "Select w.*, DATEDIFF([Minute], w.starttime, w.endtime) AS TotalHours from wicDelay w left outer join KPCEGATEWAY.dbo.master_scn m on m.ata = w.starttime " + Filter;

            if (egwaydb == "" || egwaydb == null)
                egwaydb = ConfigurationManager.AppSettings["GatewaySqlDatabase"];
            strSql = strSql.Replace("KPCEGATEWAY", egwaydb);

            bool bResult = OpenTable("wicdelay", strSql, ref dsUser);
            return bResult;


            
        }

        //////////////////////////////
        public bool GetYardUsage(string sqlstr)
        {
            // Runs caller-supplied SQL on the connection from GetConnection in two steps.
            // ExecuteNonQuery runs it and discards the counts, then ExecuteReader runs it again
            // and leaves the open reader in dr. The caller has to read and close dr. Any exception
            // from either call is caught, its message is stored through SetErrorMsg, and the
            // method returns false.
            SqlCommand cmd = new SqlCommand();

            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sqlstr;
            cmd.Connection = GetConnection;
            bool bResult = false;
            try
            {
                cmd.ExecuteNonQuery();
                dr = cmd.ExecuteReader();
                bResult = true;
            }
            catch (Exception ex)
            {
                SetErrorMsg = ex.Message;
            }

            return bResult;
        }

        /// <summary>
        /// Follows the same two-step sequence as the overload above. Here the command is the stored
        /// procedure dbo.UDF_GetYardUsage, called with no parameters, and its rows are read from
        /// dr.
        /// </summary>
        public bool GetYardUsage()
        {
            SqlCommand cmd = new SqlCommand();

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "dbo.UDF_GetYardUsage";
            cmd.Connection = GetConnection;
            bool bResult = false;
            try
            {
                cmd.ExecuteNonQuery();
                dr = cmd.ExecuteReader();
                bResult = true;
            }
            catch (Exception ex)
            {
                SetErrorMsg = ex.Message;
            }

            return bResult;
        }

        //////////////////////////////
        // this function will load content from Container Activity Tb
        public bool LoadContActvityTb(string sFilter)
        {
            string sql = "";
            bool buildOK = false;

            // The first pass returns distinct combinations of scn, container, agent, operator,
            // size-status and vessel. The SQL literal ''' ' yields an apostrophe and a space, so a
            // size of 40 becomes 40' followed by the status. sFilter sits after the joins and
            // before ORDER BY.
            sql = "select distinct SCN,a.containerno as contNo,a.shipAgent as SA,a.operator, rtrim(size)+ ''' ' + rtrim(contStatus) as contSizeTypeStatus," +
                    "        s.VSL_NAME AS VESSELNAME from contActivities a left outer join KPCEGATEWAY.dbo.master_scn s on a.scn = s.internal_scn "
                + sFilter + " Order by a.containerno";

            if (egwaydb == "" || egwaydb == null)
                egwaydb = ConfigurationManager.AppSettings["GatewaySqlDatabase"];
            sql = sql.Replace("KPCEGATEWAY", egwaydb);

            // The detail query runs only after the header load succeeds. Otherwise the method
            // returns false without loading contActivityItm.
            if(OpenTable("contActivityHdr", sql, ref dsUser))
            {
                // Returns detail rows, newest first within each container. Activity codes are
                // inner-joined to ActivityCode, so codes without a row are dropped. Transhipment
                // and restow come from importitem for activity '01' and from exportitem for '05'.
                // Other codes, or no matching item, give 'No'. Each subquery must find at most one
                // item per scn and container, or SQL Server raises an error. The same sFilter is
                // reused, so it may only name aliases valid in both queries.
                sql = "SELECT a.scn, a.containerno as contNo, a.[date] as actvDate, a.activity + '-' + c.Description AS activity, a.shipAgent as SA,a.operator, rtrim(size)+ ''' ' + rtrim(contStatus) as contSizeTypeStatus,  s.VSL_NAME AS VESSELNAME, a.remark,a.cylocation as Location , isnull(case (a.activity) when ('01') then (select case (transhipment) when 1 then 'Yes' else 'No' end as transhipment from importitem where scn=a.scn and containerno=a.containerno) when ('05') then (select case (transhipment) when 1 then 'Yes' else 'No' end as transhipment from exportitem where scn=a.scn and containerno=a.containerno) else 'No' end, 'No') as transhipment, isnull(case (a.activity) when ('01') then (select case (restow) when 1 then 'Yes' else 'No' end as restow from importitem where scn=a.scn and containerno=a.containerno) when ('05') then (select case (restow) when 1 then 'Yes' else 'No' end as restow from exportitem where scn=a.scn and containerno=a.containerno) else 'No' end, 'No') as restow  FROM contActivities a INNER JOIN KPCREFTABLE.dbo.ActivityCode c ON a.activity = c.Code left outer join KPCEGATEWAY.dbo.master_scn s on a.scn = s.internal_scn " + sFilter + " ORDER BY a.containerno, a.[date] DESC ";

                if (egwaydb == "" || egwaydb == null)
                    egwaydb = ConfigurationManager.AppSettings["GatewaySqlDatabase"];
                sql = sql.Replace("KPCEGATEWAY", egwaydb);

                // The reference name is resolved only here because only the detail query reads
                // ActivityCode.
                if (reftbldb == "" || reftbldb == null)
                    reftbldb = ConfigurationManager.AppSettings["RefSqlDatabase"];
                sql = sql.Replace("KPCREFTABLE", reftbldb);
                
                buildOK = OpenTable("contActivityItm", sql, ref dsUser);
            }
            else
                buildOK = false;

            return buildOK;
        }

        // this function will load content from Container In Yard
        public bool LoadContInYardTb(string sFilter)
        {
            string sql = "";
            bool buildOK = false;

            // The header lists distinct scn, ship agent and vessel for containers currently in the
            // yard that have an inward record. sFilter is shared with the detail query, where c is
            // also inward, so a filter on a, c or s works in both.
            sql = "select distinct a.SCN,a.shipAgent as SA,s.VSL_NAME AS VESSELNAME  from contCurrentCy a INNER JOIN inward c ON a.inwardno = c.inwardno "     
                + " left outer join KPCEGATEWAY.dbo.master_scn s on a.scn = s.internal_scn "
                + sFilter;
            
            if (egwaydb == "" || egwaydb == null)
                egwaydb = ConfigurationManager.AppSettings["GatewaySqlDatabase"];
            sql = sql.Replace("KPCEGATEWAY", egwaydb);

            if(OpenTable("contYardHdr", sql, ref dsUser))
            {
                // Detail rows keep only containers whose cylocation appears in oprtyard and that
                // exist in Container. The trader profile is joined twice: t for the ship agent and
                // t1 for the container agent. DayLen counts day boundaries from datein to now, so
                // a box that came in at 23:00 yesterday shows 1. sFilter runs directly into ORDER
                // BY, so a non-empty filter must end with whitespace.
                sql = "SELECT a.scn, a.containerno as contNo,a.cylocation as yardLoc,c.dateIn,c.transMode, a.[size], a.mode as [Type], a.Status, "+
                  "a.Tonnage, a.operator,t.short_name as ShipAgent, t1.short_name as ContAgent, a.DGClass as DLCLASS, DATEDIFF(dd, a.datein, GETDATE()) AS DayLen, a.datein,s.vsl_name "
                + " FROM contCurrentCy a INNER JOIN (select distinct cylocation from oprtyard) opr ON opr.cylocation = a.cylocation INNER JOIN inward c ON a.inwardno = c.inwardno INNER JOIN Container k ON a.containerno = k.containerno "
                + " left outer join kpcreftable.dbo.ref_trader_profile t "
                + " on a.shipagent=t.trader_code "
                + " left outer join kpcreftable.dbo.ref_trader_profile t1 "
                + " on a.contAgent=t1.trader_code "
                + " LEFT OUTER JOIN KPCEGATEWAY.dbo.master_scn s ON a.scn = s.internal_scn "
                + sFilter + "ORDER BY a.cylocation";

                if (egwaydb == "" || egwaydb == null)
                    egwaydb = ConfigurationManager.AppSettings["GatewaySqlDatabase"];
                sql = sql.Replace("KPCEGATEWAY", egwaydb);

                if (reftbldb == "" || reftbldb == null)
                    reftbldb = ConfigurationManager.AppSettings["RefSqlDatabase"];
                // This query writes the reference placeholder in lower case, and Replace is
                // case-sensitive, so the lower-case token is the one matched.
                sql = sql.Replace("kpcreftable", reftbldb);


                buildOK = OpenTable("contYardItm", sql, ref dsUser);

                
            }
                
            else
                buildOK = false;

            return buildOK;
        }

        // this function will load content from Gate In / Out Tb
        public bool LoadGateInOutTb(string sFilter)
        {
            string sql = "";
            bool buildOK = false;

             // Lists gate passes with the scn column taken from checkby and with size, status and
             // type combined into one text column. Passes whose haulier has no profile still
             // appear, with a null haulier. Rows are sorted by gateType only, so the order within
             // a type is not fixed.
             sql = "SELECT g.checkby as scn,g.gatepassno,g.dateissue as dateIssued,g.gateType as type,g.checkinon as checkedIn, g.containerno as contNo,rtrim(g.size) + ''' ' + rtrim(g.contStatus)+' '+rtrim(g.contType) as contSizeTypeStatus, g.iid_refno as refno,g.custregno as regNo,t.short_name as haulier,g.vehicleno  From GATEPASS g Left outer join kpcreftable.dbo.ref_trader_profile t on g.haulier=t.trader_code  "
                       + sFilter + " order by gateType";

             if (reftbldb == "" || reftbldb == null)
                 reftbldb = ConfigurationManager.AppSettings["RefSqlDatabase"];
             sql = sql.Replace("kpcreftable", reftbldb);

             buildOK = OpenTable("gateInOut", sql, ref dsUser);

            return buildOK;
        }

        // this function will load content from Gate Pass monthly summary tb
        public bool OpenMonthlyGatePass(string Filter)
        {
            string strSql;
            bool bResult;

            // Returns one row per check-in day and gateType. Three branches count 20, 40 and 45
            // foot passes, each inserting Filter before its GROUP BY, so Filter must be empty or
            // begin with AND. tues adds 1 per 20 and 2 per 40 or 45. Three 20s, two 40s and one 45
            // give total 6 and tues 9. Checkinon is dd/mm/yyyy text (style 103), so ordering sorts
            // by day of month first.
            strSql = "SELECT Checkinon, gateType, SUM(s20) AS s20, SUM(s40) AS s40, SUM(s45) AS s45, SUM(s20) + SUM(s40) + SUM(s45) AS total, SUM(tues) AS tues FROM  "+
                          "    (SELECT CONVERT(char(10), checkinOn,103) AS Checkinon, gateType, COUNT([size]) AS s20, 0 AS s40, 0 AS s45, COUNT([size]) AS tues"+
                      "      FROM   gatepass "
                     + "      WHERE (checkinOn IS NOT NULL) AND ([size] = 20) " + Filter +
                     "     GROUP BY CONVERT(char(10), checkinOn,103), gateType "+
                     "      UNION ALL "+
                     "      SELECT CONVERT(char(10), checkinOn,103) AS Checkinon, gateType, 0 AS s20, COUNT(size) AS s40, 0 AS s45, COUNT([size]) * 2 AS tues"+
                     "      FROM  gatepass "
                     + "      WHERE (checkinOn IS NOT NULL) AND ([size] = 40) " + Filter +
                     "     GROUP BY CONVERT(char(10), checkinOn,103), gateType "+
                      "     UNION ALL "+
                     "     SELECT CONVERT(char(10), checkinOn,103) AS Checkinon, gateType, 0 AS s20, 0 AS s40, COUNT(size) AS s45, COUNT([size]) * 2 AS tues"+
                     "      FROM  gatepass "
                     + "      WHERE (checkinOn IS NOT NULL) AND ([size] = 45) " + Filter +
                     "     GROUP BY CONVERT(char(10), checkinOn,103), gateType) ss GROUP BY Checkinon, gateType order by Checkinon ";

            bResult = OpenTable("MONTHLYGATE", strSql, ref dsUser);

            return bResult;
        }

       
        // this function will load content from Import  Tb
        public bool LoadContImportTb(string sFilter)
        {
            string sql = "";
            bool buildOK = false;

            // Lists the import items of each header with shipAgentName and vsl_name. The
            // master_scn join is outer, so headers without a master row still list their items
            // with null names. Items need a header matching on refno and scn.
            sql = "select distinct h.SCN,shipAgentName as SA,vsl_name as vesselName, i.containerno as contNo,i.operator,rtrim(i.size) + ''' ' + rtrim(i.contStatus) as contSizeTypeStatus,i.tonnage,i.importer,i.unloadOn,i.hblno from importHdr h left outer join KPCEGATEWAY.dbo.master_scn s on h.scn = s.internal_scn  inner join importItem i on h.refno=i.refno and h.scn=i.scn "
                + sFilter;

            if (egwaydb == "" || egwaydb == null)
                egwaydb = ConfigurationManager.AppSettings["GatewaySqlDatabase"];
            sql = sql.Replace("KPCEGATEWAY", egwaydb);

            buildOK = OpenTable("contImport", sql, ref dsUser);

            return buildOK;
        }

        // this function will load content from Export Tb
        public bool LoadContExportTb(string sFilter)
        {
            string sql = "";
            bool buildOK = false;

            // Exports use the same layout as imports. exporter, loadOn and isdno are aliased to
            // importer, unloadOn and hblno, and the table name is contImport, so the result
            // matches the import load in shape and name.
            sql = "select distinct h.SCN,shipAgentName as SA,vsl_name as vesselName, i.containerno as contNo,i.operator,rtrim(i.size) + ''' ' + rtrim(i.contStatus) as contSizeTypeStatus,i.tonnage,i.exporter as importer,i.loadOn as unloadOn,i.isdno as hblno  from exportHdr h left outer join KPCEGATEWAY.dbo.master_scn s on h.scn = s.internal_scn  inner join exportItem i on h.refno=i.refno and h.scn=i.scn "
                + sFilter;

            if (egwaydb == "" || egwaydb == null)
                egwaydb = ConfigurationManager.AppSettings["GatewaySqlDatabase"];
            sql = sql.Replace("KPCEGATEWAY", egwaydb);

            buildOK = OpenTable("contImport", sql, ref dsUser);

            return buildOK;
        }

        public bool LoadStuffMthTb(string filter)
        {
            string sql = "";
            bool buildOK = false;
            // The first pass returns distinct contractor names over stuffing and unstuffing
            // headers. UNION removes duplicates, so a contractor found on both sides appears once.
            // filter is appended to both halves, so it may only name aliases valid in each: h, i,
            // s (master_scn) and t.
            sql = "SELECT  t.trader_name AS contractor FROM Stuffhdr h LEFT OUTER JOIN Stuffitem i ON h.refno = i.refno LEFT OUTER JOIN KPCEGATEWAY.DBO.master_scn s ON h.scn = s.internal_scn LEFT OUTER JOIN KPCREFTABLE.DBO.ref_trader_profile t ON h.contractor = t.trader_code "
                       + filter
                       + " UNION SELECT  t.trader_name AS contractor FROM unStuffhdr h LEFT OUTER JOIN unstuffitem i ON h.refno = i.refno LEFT OUTER JOIN KPCEGATEWAY.DBO.master_scn s ON h.scn = s.internal_scn LEFT OUTER JOIN KPCREFTABLE.DBO.ref_trader_profile t ON h.contractor = t.trader_code "
                       + filter;
           if (egwaydb == "" || egwaydb == null)
                egwaydb = ConfigurationManager.AppSettings["GatewaySqlDatabase"];
            sql = sql.Replace("KPCEGATEWAY", egwaydb);

            if (reftbldb == "" || reftbldb == null)
                reftbldb = ConfigurationManager.AppSettings["RefSqlDatabase"];
            sql = sql.Replace("KPCREFTABLE", reftbldb);

            // Details load only when the contractor list loads. If it fails, buildOK stays false.
            if (OpenTable("StuffMth_hdr", sql, ref dsUser))
            {

                // Detail rows tag stuffing as stuff '1' and unstuffing as '0', with the unstuffing
                // importer returned under the exporter column. UNION also folds fully identical
                // rows into one, such as two items with the same container and size on one
                // document.
                sql = "SELECT h.doc_no, h.scn, s.vsl_name,  t.trader_name AS contractor, i.containerno,i.size,h.exporter , i.operator, h.completedon, '1' AS stuff FROM Stuffhdr h LEFT OUTER JOIN Stuffitem i ON h.refno = i.refno LEFT OUTER JOIN KPCEGATEWAY.DBO.master_scn s ON h.scn = s.internal_scn LEFT OUTER JOIN KPCREFTABLE.DBO.ref_trader_profile t ON h.contractor = t.trader_code "
                      + filter
                      + " UNION SELECT h.doc_no, h.scn, s.vsl_name, t.trader_name AS contractor, i.containerno,i.size,h.importer AS exporter, i.operator, h.completedon, '0' AS stuff FROM unStuffhdr h LEFT OUTER JOIN unstuffitem i ON h.refno = i.refno LEFT OUTER JOIN KPCEGATEWAY.DBO.master_scn s ON h.scn = s.internal_scn LEFT OUTER JOIN KPCREFTABLE.DBO.ref_trader_profile t ON h.contractor = t.trader_code "
                      + filter;


                if (egwaydb == "" || egwaydb == null)
                    egwaydb = ConfigurationManager.AppSettings["GatewaySqlDatabase"];
                sql = sql.Replace("KPCEGATEWAY", egwaydb);

                if (reftbldb == "" || reftbldb == null)
                    reftbldb = ConfigurationManager.AppSettings["RefSqlDatabase"];
                sql = sql.Replace("KPCREFTABLE", reftbldb);

                buildOK = OpenTable("StuffMth", sql, ref dsUser);

            }

            return buildOK;
        }

        public bool LoadStuffMthList(string filter)
        {
            string sql = "";
            bool buildOK = false;
            // Runs the same detail query as the second stage of LoadStuffMthTb, without the
            // contractor list, into the same StuffMth table.
            sql = "SELECT h.doc_no, h.scn, s.vsl_name, t.trader_name AS contractor, i.containerno, i.size,h.exporter , i.operator, h.completedon, '1' AS stuff FROM Stuffhdr h LEFT OUTER JOIN Stuffitem i ON h.refno = i.refno LEFT OUTER JOIN KPCEGATEWAY.DBO.master_scn s ON h.scn = s.internal_scn LEFT OUTER JOIN KPCREFTABLE.DBO.ref_trader_profile t ON h.contractor = t.trader_code "
                      + filter
                      + " UNION SELECT h.doc_no, h.scn, s.vsl_name,  t.trader_name AS contractor, i.containerno, i.size,h.importer AS exporter, i.operator, h.completedon, '0' AS stuff FROM unStuffhdr h LEFT OUTER JOIN unstuffitem i ON h.refno = i.refno LEFT OUTER JOIN KPCEGATEWAY.DBO.master_scn s ON h.scn = s.internal_scn LEFT OUTER JOIN KPCREFTABLE.DBO.ref_trader_profile t ON h.contractor = t.trader_code "
                      + filter;


            if (egwaydb == "" || egwaydb == null)
                 egwaydb = ConfigurationManager.AppSettings["GatewaySqlDatabase"];
            sql = sql.Replace("KPCEGATEWAY", egwaydb);

            if (reftbldb == "" || reftbldb == null)
                reftbldb = ConfigurationManager.AppSettings["RefSqlDatabase"];
            sql = sql.Replace("KPCREFTABLE", reftbldb);

            buildOK = OpenTable("StuffMth", sql, ref dsUser);

            return buildOK;
        }
        public bool LoadStuffMthSummaryList(string filter)
        {
            string sql = "";
            bool buildOK = false;

            // Returns per-container rows from stuffing (stuff '1') and unstuffing (stuff '0')
            // items, each with the contractor of its header. Here s is the item table, not
            // master_scn, so filters that test s.vsl_name do not fit. There is no vessel join, so
            // only the reference placeholder is replaced.
            sql = "SELECT t .trader_name AS contractor, containerno, s.[size], '1' AS stuff FROM Stuffitem s LEFT OUTER JOIN Stuffhdr h ON s.refno = h.refno LEFT OUTER JOIN KPCREFTABLE.dbo.REF_TRADER_PROFILE t ON h.contractor = t .trader_code "
                       + filter
                       + " UNION SELECT t .trader_name AS contractor, containerno, s.[size], '0' AS stuff FROM unStuffitem s LEFT OUTER JOIN unStuffhdr h ON s.refno = h.refno LEFT OUTER JOIN  KPCREFTABLE.dbo.REF_TRADER_PROFILE t ON h.contractor = t .trader_code "
                       + filter;
            
            if (reftbldb == "" || reftbldb == null)
                reftbldb = ConfigurationManager.AppSettings["RefSqlDatabase"];
            sql = sql.Replace("KPCREFTABLE", reftbldb);
            
            buildOK = OpenTable("SummaryList", sql, ref dsUser);
            return buildOK;
        }

        public bool LoadStuffMthSummary(string filter)
        {
            string sql = "";
            bool buildOK = false;

            // Returns distinct contractor names built from items rather than headers, so a header
            // with no items adds no contractor. It uses the same aliases as
            // LoadStuffMthSummaryList, so one filter serves both.
            sql = "SELECT t .trader_name AS contractor FROM Stuffitem s LEFT OUTER JOIN Stuffhdr h ON s.refno = h.refno LEFT OUTER JOIN KPCREFTABLE.dbo.REF_TRADER_PROFILE t ON h.contractor = t .trader_code "
                      + filter
                      + " UNION  SELECT t .trader_name AS contractor  FROM unStuffitem s LEFT OUTER JOIN unStuffhdr h ON s.refno = h.refno LEFT OUTER JOIN  KPCREFTABLE.dbo.REF_TRADER_PROFILE t ON h.contractor = t .trader_code "
                      + filter;
          
            if (reftbldb == "" || reftbldb == null)
                reftbldb = ConfigurationManager.AppSettings["RefSqlDatabase"];
            sql = sql.Replace("KPCREFTABLE", reftbldb);


            buildOK = OpenTable("stuff_sum_hdr", sql, ref dsUser);
           
            

            return buildOK;
        }


        public bool OpenContHisList(string Filter)
        {
            string strSql;
            // Returns one row per contActivities record, ordered by date and then container. The
            // ship agent comes from master_scn.sa, the container agent from the activity's own
            // contAgent, and contType from the container table.
            strSql = "SELECT     c.containerno, c.[date], a.Description AS movement, s.vsl_name, s.voy_no, c.contStatus, c.[size], con.type AS contType, t.short_name AS ShipAgent, t1.short_name AS cont_agent, c.operator, c.cylocation, c.remark,c.cycleno FROM         contActivities c LEFT OUTER JOIN KPCEGATEWAY.dbo.master_scn s ON c.scn = s.internal_scn LEFT OUTER JOIN KPCREFTABLE.dbo.REF_TRADER_PROFILE t ON t.trader_code = s.sa LEFT OUTER JOIN KPCREFTABLE.dbo.ActivityCode a ON c.activity = a.Code LEFT OUTER JOIN KPCREFTABLE.dbo.REF_TRADER_PROFILE t1 ON c.contAgent = t1.trader_code  LEFT OUTER JOIN container con ON c.containerno = con.containerno "
                 + Filter + " ORDER BY c.[date], c.containerno ASC";

            if (egwaydb == "" || egwaydb == null)
                egwaydb = ConfigurationManager.AppSettings["GatewaySqlDatabase"];
            strSql = strSql.Replace("KPCEGATEWAY", egwaydb);

            if (reftbldb == "" || reftbldb == null)
                reftbldb = ConfigurationManager.AppSettings["RefSqlDatabase"];
            strSql = strSql.Replace("KPCREFTABLE", reftbldb);
     

             bool bResult = OpenTable("ContHis", strSql, ref dsUser);
            return bResult;
        }
        public bool OpenContHisTable(string Filter)
        {
            string strSql;
           
            // Returns distinct container numbers using the same joins as OpenContHisList except
            // container. A filter that tests con therefore works only in the history list.
            strSql = "SELECT    DISTINCT  c.containerno FROM         contActivities c LEFT OUTER JOIN KPCEGATEWAY.dbo.master_scn s ON c.scn = s.internal_scn LEFT OUTER JOIN KPCREFTABLE.dbo.REF_TRADER_PROFILE t ON t.trader_code = s.sa LEFT OUTER JOIN KPCREFTABLE.dbo.ActivityCode a ON c.activity = a.Code LEFT OUTER JOIN KPCREFTABLE.dbo.REF_TRADER_PROFILE t1 ON c.contAgent = t1.trader_code "
                 + Filter;

              if (egwaydb == "" || egwaydb == null)
                  egwaydb = ConfigurationManager.AppSettings["GatewaySqlDatabase"];
            strSql = strSql.Replace("KPCEGATEWAY", egwaydb);

            if (reftbldb == "" || reftbldb == null)
                reftbldb = ConfigurationManager.AppSettings["RefSqlDatabase"];
            strSql = strSql.Replace("KPCREFTABLE", reftbldb); 
       
            bool bResult = OpenTable("ContHis_hdr", strSql, ref dsUser);
         

            return bResult;


        }
        // Summary
        public bool OpenContSumTable(string Filter)
        {
            string strSql;
            bool bResult;
            // Returns one row of four counts of checked-in passes: IN 20 from the outer query,
            // then IN 40, OUT 20 and OUT 40 from scalar subqueries. Passes of size 45 are not
            // counted. Filter is appended to all four WHERE clauses, so it must be empty or start
            // with AND and may only reference gatepass columns, since no alias exists.
            strSql = "SELECT     COUNT(containerno) AS inc_20, (SELECT     COUNT(containerno) AS inc_40  FROM          gatepass "+
              "WHERE      (gateType = 'IN') AND (checkedin = '1') AND ([size] = '40') "
               + Filter + " ) AS inc_40,(SELECT     COUNT(containerno) AS out_20  FROM          gatepass "+
                  "WHERE      (gateType = 'OUT') AND (checkedin = '1') AND ([size] = '20') "
               + Filter + ") AS out_20,(SELECT     COUNT(containerno) AS out_40  FROM          gatepass "+
               "WHERE      (gateType = 'OUT') AND (checkedin = '1') AND ([size] = '40') "
               + Filter+ ") AS out_40 FROM         gatepass WHERE (gateType = 'IN') AND (checkedin = '1') AND ([size] = '20') "
               + Filter;

            bResult = OpenTable("ContSum", strSql, ref dsUser);
           

            return bResult;
        }
        public bool OpenContGpUpdLocInq(string Filter)
        {
            string strSql;
            bool bResult;
            
            // Returns gate passes with the container agent's short name. Filter is pasted straight
            // after the join condition and before ORDER BY with no spaces, so it must begin and
            // end with whitespace, for example " WHERE g.gateType = 'IN' ".
            strSql = "SELECT g.gateType, g.containerno, g.[size], g.Operator, t.short_name AS contAgent,dateInOutfrCy, location, contType, contstatus,checkinOn, width, height, tonnage  FROM gatepass g  LEFT OUTER JOIN KPCREFTABLE.DBO.REF_TRADER_PROFILE t ON g.contAgent = t.trader_code"
                      + Filter + "ORDER BY gatetype, containerno ";

            if (reftbldb == "" || reftbldb == null)
                reftbldb = ConfigurationManager.AppSettings["RefSqlDatabase"];
            strSql = strSql.Replace("KPCREFTABLE", reftbldb); 
            bResult = OpenTable("ContGpUpdLoc", strSql, ref dsUser);

            return bResult;
        }

        public bool OpenContSKIUpdLocInq(string Filter)
        {
            string strSql;
            bool bResult;

             // Returns import items with the container agent's short name. cycleno is the highest
             // cycle number in cycle for the same container and scn, or NULL when there is none.
             // Filter runs directly into ORDER BY, so it must end with whitespace.
             strSql = "SELECT    scn, containerno, contStatus, i.Operator,t.short_name AS contAgent, i.importer, cylocation, dateInCY, [size], contType, width, height, tonnage, (SELECT MAX(cy.cycleno) FROM cycle cy WHERE cy.containerno = i.containerno AND cy.scn = i.scn) AS cycleno FROM ImportItem i  LEFT OUTER JOIN KPCREFTABLE.DBO.REF_TRADER_PROFILE t ON i.contAgent = t.trader_code "
                      + Filter + "ORDER BY containerno";

             if (reftbldb == "" || reftbldb == null)
                 reftbldb = ConfigurationManager.AppSettings["RefSqlDatabase"];
             strSql = strSql.Replace("KPCREFTABLE", reftbldb);
            bResult = OpenTable("ContSKIUpdLoc", strSql, ref dsUser);

            return bResult;
        }
        public bool OpenContStuffUpdProcessInq(string Filter)
        {
            string strSql;
            bool bResult;
            // Returns stuffing items with the header's doc_no as reffno and its stuffed and
            // completed flags, matched on scn and refno. Items without a header still appear, with
            // nulls. Operator holds the trader's name from the profile, not the stored code, and
            // is null when the code has no profile.
            strSql = "SELECT  s.scn, sh.doc_no as reffno, s.containerno, s.contStatus, rtf.trader_name as Operator, s.location, s.newlocation, s.cargotype, s.size, sh.stuffed, sh.completed, s.cargoDesc  FROM StuffItem s  Left Outer Join StuffHdr sh On sh.scn = s.scn  and sh.refno = s.refno  Left Outer Join KPCREFTABLE.dbo.Ref_Trader_Profile rtf On rtf.trader_code = s.Operator "
                       + Filter + "ORDER BY s.containerno";
            
            if (reftbldb == "" || reftbldb == null)
                reftbldb = ConfigurationManager.AppSettings["RefSqlDatabase"];
            strSql = strSql.Replace("KPCREFTABLE", reftbldb);

            bResult = OpenTable("ContStuffUpdProcess", strSql, ref dsUser);

            return bResult;
        }
        

    }
}
