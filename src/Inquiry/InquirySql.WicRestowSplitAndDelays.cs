/*
 * Runs report queries against the WIC, wicdishdr, importitem, exportitem and wicDelay tables, plus
 * a berth performance table in a separately named voucher database, and loads each result into the
 * shared dsUser DataSet through OpenTable under a fixed table name. Two nine-column queries count
 * restowed containers by size for one agent, one for discharge headers whose craneno is not 'SC'
 * (or that have no header) and one for 'SC' only. Other readers list agents per scn, compute a
 * work span, and compute delay or header minutes. The one write path, UpdateStoragePrinted, first
 * attaches a parameterised UPDATE to the shared adapter ad through updCmd and only then calls
 * UpdateTable. Text values are passed through EscapeSqlLiteral before being placed inside quoted
 * literals, while each Filter argument is spliced into the SQL exactly as given.
 */
using System;
using SolvoRio.MSSqlConnect;
using System.Data;
using System.Data.SqlClient;

namespace SolvoRio.SyriTia.Inquiry
{
    public partial class InquirySql : SqlBaseLib
    {

        /// <summary>
        /// Builds one row for scn with nine counts, all 0 when nothing matches. Columns k20/k40/k45
        /// count on restowV, d20/d40/d45 on restowb and y20/y40/y45 on restowy, split by WIC size
        /// 20, 40 and 45. Derived table a yields a row only if WIC has at least one row for scn, so
        /// an unknown scn gives an empty result rather than a row of zeros. Each count covers only
        /// WIC rows whose discharge header's craneno is not 'SC' or which have no header. The left
        /// join leaves craneno null for rows without a header, and the explicit null test keeps
        /// those rows.
        /// </summary>
        public bool OpenWicRestowSplit(string scn, string contAgent, string Filter)
        {
            string sql;
            bool fFound;

            // Only scn and contAgent are escaped here. Filter is inserted unchanged into all
            // eighteen inner WHERE clauses.
            scn = EscapeSqlLiteral(scn);
            contAgent = EscapeSqlLiteral(contAgent);

            // Each of the nine count subqueries works the same way. It takes distinct WIC
            // containers with the chosen flag = 1 and the chosen size. It matches them to
            // importitem and to exportitem rows on scn, containerno and restow = flag, restricted
            // to contAgent. The UNION then removes duplicate (scn, containerno, restow) rows
            // before COUNT(*). Example: container C1 of size 20 with restowV = 1 that appears for
            // the agent in both importitem and exportitem yields two identical rows, which the
            // union merges, so k20 = 1. Grouping by scn and restow gives one row per scn, because
            // restow can only be 1 after the join. Filter must begin with AND and end with a
            // space, since it is followed directly by "group by". It is used where WIC is aliased
            // w in the import branch and w1 in the export branch.
            sql = "SELECT  a.scn, isnull(k20,0) as k20, isnull(k40,0) as k40, isnull(k45,0) as k45, isnull(d20,0) as d20, isnull(d40,0) as d40, isnull(d45,0) as d45, isnull(y20,0) as y20, isnull(y40,0) as y40, isnull(y45,0) as y45 " +
                  "FROM (SELECT     scn, COUNT(*) AS DUMMY FROM WIC WHERE scn = '" + scn + "' GROUP BY scn) a LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS k20      " +
                        "FROM ((select i.scn, i.containerno, i.restow from importitem i inner join (select w.scn, w.containerno, w.size, w.restowV from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where (wh.craneno <> 'SC' or wh.craneno is null)  and (w.restowV = 1) AND (w.[size] = 20) " + Filter + "group by w.scn, w.containerno, w.size, w.restowV " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowV  where i.contagent='" + contAgent + "') " +
                            "union (select i.scn, i.containerno, i.restow from exportitem i inner join (select w1.scn, w1.containerno, w1.size, w1.restowV from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where (wh1.craneno <> 'SC' or wh1.craneno is null)  and (w1.restowV = 1) AND (w1.[size] = 20) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowV " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowV  where i.contagent='" + contAgent + "')) derivedtbl GROUP BY scn, restow) a1 ON a.scn = a1.scn LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS k40      " +
                        "FROM ((select i.scn, i.containerno, i.restow from importitem i inner join (select w.scn, w.containerno, w.size, w.restowV from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where (wh.craneno <> 'SC' or wh.craneno is null)  and (w.restowV = 1) AND (w.[size] = 40) " + Filter + "group by w.scn, w.containerno, w.size, w.restowV " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowV  where i.contagent='" + contAgent + "') " +
                            "union (select i.scn, i.containerno, i.restow from exportitem i inner join (select w1.scn, w1.containerno, w1.size, w1.restowV from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where (wh1.craneno <> 'SC' or wh1.craneno is null)  and (w1.restowV = 1) AND (w1.[size] = 40) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowV " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowV  where i.contagent='" + contAgent + "')) derivedtbl GROUP BY scn, restow) a2 ON a.scn = a2.scn LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS k45      " +
                        "FROM ((select i.scn, i.containerno, i.restow from importitem i inner join (select w.scn, w.containerno, w.size, w.restowV from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where (wh.craneno <> 'SC' or wh.craneno is null)  and (w.restowV = 1) AND (w.[size] = 45) " + Filter + "group by w.scn, w.containerno, w.size, w.restowV " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowV  where i.contagent='" + contAgent + "') " +
                            "union (select i.scn, i.containerno, i.restow from exportitem i inner join (select w1.scn, w1.containerno, w1.size, w1.restowV from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where (wh1.craneno <> 'SC' or wh1.craneno is null)  and (w1.restowV = 1) AND (w1.[size] = 45) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowV " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowV  where i.contagent='" + contAgent + "')) derivedtbl GROUP BY scn, restow) a3 ON a.scn = a3.scn LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS d20      " +
                        "FROM ((select i.scn, i.containerno, i.restow from importitem i inner join (select w.scn, w.containerno, w.size, w.restowb from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where (wh.craneno <> 'SC' or wh.craneno is null)  and (w.restowb = 1) AND (w.[size] = 20) " + Filter + "group by w.scn, w.containerno, w.size, w.restowb " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowb  where i.contagent='" + contAgent + "') " +
                            "union (select i.scn, i.containerno, i.restow from exportitem i inner join (select w1.scn, w1.containerno, w1.size, w1.restowb from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where (wh1.craneno <> 'SC' or wh1.craneno is null)  and (w1.restowb = 1) AND (w1.[size] = 20) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowb " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowb  where i.contagent='" + contAgent + "')) derivedtbl GROUP BY scn, restow) a4 ON a.scn = a4.scn LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS d40      " +
                        "FROM ((select i.scn, i.containerno, i.restow from importitem i inner join (select w.scn, w.containerno, w.size, w.restowb from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where (wh.craneno <> 'SC' or wh.craneno is null)  and (w.restowb = 1) AND (w.[size] = 40) " + Filter + "group by w.scn, w.containerno, w.size, w.restowb " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowb  where i.contagent='" + contAgent + "') " +
                            "union (select i.scn, i.containerno, i.restow from exportitem i inner join (select w1.scn, w1.containerno, w1.size, w1.restowb from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where (wh1.craneno <> 'SC' or wh1.craneno is null)  and (w1.restowb = 1) AND (w1.[size] = 40) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowb " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowb  where i.contagent='" + contAgent + "')) derivedtbl GROUP BY scn, restow) a5 ON a.scn = a5.scn LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS d45      " +
                        "FROM ((select i.scn, i.containerno, i.restow from importitem i inner join (select w.scn, w.containerno, w.size, w.restowb from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where (wh.craneno <> 'SC' or wh.craneno is null)  and (w.restowb = 1) AND (w.[size] = 45) " + Filter + "group by w.scn, w.containerno, w.size, w.restowb " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowb  where i.contagent='" + contAgent + "') " +
                            "union (select i.scn, i.containerno, i.restow from exportitem i inner join (select w1.scn, w1.containerno, w1.size, w1.restowb from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where (wh1.craneno <> 'SC' or wh1.craneno is null)  and (w1.restowb = 1) AND (w1.[size] = 45) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowb " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowb  where i.contagent='" + contAgent + "')) derivedtbl GROUP BY scn, restow) a6 ON a.scn = a6.scn LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS y20      " +
                        "FROM ((select i.scn, i.containerno, i.restow from importitem i inner join (select w.scn, w.containerno, w.size, w.restowy from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where (wh.craneno <> 'SC' or wh.craneno is null)  and (w.restowy = 1) AND (w.[size] = 20) " + Filter + "group by w.scn, w.containerno, w.size, w.restowy " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowy  where i.contagent='" + contAgent + "') " +
                            "union (select i.scn, i.containerno, i.restow from exportitem i inner join (select w1.scn, w1.containerno, w1.size, w1.restowy from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where (wh1.craneno <> 'SC' or wh1.craneno is null)  and (w1.restowy = 1) AND (w1.[size] = 20) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowy " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowy  where i.contagent='" + contAgent + "')) derivedtbl GROUP BY scn, restow) a7 ON a.scn = a7.scn LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS y40      " +
                        "FROM ((select i.scn, i.containerno, i.restow from importitem i inner join (select w.scn, w.containerno, w.size, w.restowy from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where (wh.craneno <> 'SC' or wh.craneno is null)  and (w.restowy = 1) AND (w.[size] = 40) " + Filter + "group by w.scn, w.containerno, w.size, w.restowy " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowy  where i.contagent='" + contAgent + "') " +
                            "union (select i.scn, i.containerno, i.restow from exportitem i inner join (select w1.scn, w1.containerno, w1.size, w1.restowy from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where (wh1.craneno <> 'SC' or wh1.craneno is null)  and (w1.restowy = 1) AND (w1.[size] = 40) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowy " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowy  where i.contagent='" + contAgent + "')) derivedtbl GROUP BY scn, restow) a8 ON a.scn = a8.scn LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS y45      " +
                        "FROM ((select i.scn, i.containerno, i.restow from importitem i inner join (select w.scn, w.containerno, w.size, w.restowy from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where (wh.craneno <> 'SC' or wh.craneno is null)  and (w.restowy = 1) AND (w.[size] = 45) " + Filter + "group by w.scn, w.containerno, w.size, w.restowy " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowy  where i.contagent='" + contAgent + "') " +
                            "union (select i.scn, i.containerno, i.restow from exportitem i inner join (select w1.scn, w1.containerno, w1.size, w1.restowy from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where (wh1.craneno <> 'SC' or wh1.craneno is null)  and (w1.restowy = 1) AND (w1.[size] = 45) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowy " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowy  where i.contagent='" + contAgent + "')) derivedtbl GROUP BY scn, restow) a9 ON a.scn = a9.scn ";
	
            // Result is stored as "WICRESTORE" in dsUser, and OpenTable's return value is passed
            // back unchanged.
            fFound = OpenTable("WICRESTORE", sql, ref dsUser);

            return fFound;
        }

        /// <summary>
        /// Same nine-count layout, columns and rules as OpenWicRestowSplit, except that only WIC
        /// rows whose discharge header has craneno = 'SC' are counted. Because the test is an
        /// equality on a left-joined column, WIC rows without a header give null and are excluded
        /// here. Those rows are counted only by OpenWicRestowSplit, so together the two methods put
        /// each header-matched row in exactly one of them.
        /// </summary>
        public bool OpenWicRestowVesselSplit(string scn, string contAgent, string Filter)
        {
            string sql;
            bool fFound;

            scn = EscapeSqlLiteral(scn);
            contAgent = EscapeSqlLiteral(contAgent);

            // Only the craneno condition differs from the text in OpenWicRestowSplit. Filter has
            // the same needs: a leading AND, a trailing space, and use in both the w and w1
            // branches.
            sql = "SELECT  a.scn, isnull(k20,0) as k20, isnull(k40,0) as k40, isnull(k45,0) as k45, isnull(d20,0) as d20, isnull(d40,0) as d40, isnull(d45,0) as d45, isnull(y20,0) as y20, isnull(y40,0) as y40, isnull(y45,0) as y45 " +
                  "FROM (SELECT     scn, COUNT(*) AS DUMMY FROM WIC WHERE scn = '" + scn + "' GROUP BY scn) a LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS k20      " +
                        "FROM ((select i.scn, i.containerno, i.restow from importitem i inner join (select w.scn, w.containerno, w.size, w.restowV from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' and (w.restowV = 1) AND (w.[size] = 20) " + Filter + "group by w.scn, w.containerno, w.size, w.restowV " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowV  where i.contagent='" + contAgent + "') " +
                            "union (select i.scn, i.containerno, i.restow from exportitem i inner join (select w1.scn, w1.containerno, w1.size, w1.restowV from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where wh1.craneno = 'SC' and (w1.restowV = 1) AND (w1.[size] = 20) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowV " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowV  where i.contagent='" + contAgent + "')) derivedtbl GROUP BY scn, restow) a1 ON a.scn = a1.scn LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS k40      " +
                        "FROM ((select i.scn, i.containerno, i.restow from importitem i inner join (select w.scn, w.containerno, w.size, w.restowV from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' and (w.restowV = 1) AND (w.[size] = 40) " + Filter + "group by w.scn, w.containerno, w.size, w.restowV " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowV  where i.contagent='" + contAgent + "') " +
                            "union (select i.scn, i.containerno, i.restow from exportitem i inner join (select w1.scn, w1.containerno, w1.size, w1.restowV from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where wh1.craneno = 'SC' and (w1.restowV = 1) AND (w1.[size] = 40) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowV " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowV  where i.contagent='" + contAgent + "')) derivedtbl GROUP BY scn, restow) a2 ON a.scn = a2.scn LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS k45      " +
                        "FROM ((select i.scn, i.containerno, i.restow from importitem i inner join (select w.scn, w.containerno, w.size, w.restowV from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' and (w.restowV = 1) AND (w.[size] = 45) " + Filter + "group by w.scn, w.containerno, w.size, w.restowV " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowV  where i.contagent='" + contAgent + "') " +
                            "union (select i.scn, i.containerno, i.restow from exportitem i inner join (select w1.scn, w1.containerno, w1.size, w1.restowV from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where wh1.craneno = 'SC' and (w1.restowV = 1) AND (w1.[size] = 45) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowV " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowV  where i.contagent='" + contAgent + "')) derivedtbl GROUP BY scn, restow) a3 ON a.scn = a3.scn LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS d20      " +
                        "FROM ((select i.scn, i.containerno, i.restow from importitem i inner join (select w.scn, w.containerno, w.size, w.restowb from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' and (w.restowb = 1) AND (w.[size] = 20) " + Filter + "group by w.scn, w.containerno, w.size, w.restowb " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowb  where i.contagent='" + contAgent + "') " +
                            "union (select i.scn, i.containerno, i.restow from exportitem i inner join (select w1.scn, w1.containerno, w1.size, w1.restowb from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where wh1.craneno = 'SC' and (w1.restowb = 1) AND (w1.[size] = 20) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowb " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowb  where i.contagent='" + contAgent + "')) derivedtbl GROUP BY scn, restow) a4 ON a.scn = a4.scn LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS d40      " +
                        "FROM ((select i.scn, i.containerno, i.restow from importitem i inner join (select w.scn, w.containerno, w.size, w.restowb from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' and (w.restowb = 1) AND (w.[size] = 40) " + Filter + "group by w.scn, w.containerno, w.size, w.restowb " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowb  where i.contagent='" + contAgent + "') " +
                            "union (select i.scn, i.containerno, i.restow from exportitem i inner join (select w1.scn, w1.containerno, w1.size, w1.restowb from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where wh1.craneno = 'SC' and (w1.restowb = 1) AND (w1.[size] = 40) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowb " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowb  where i.contagent='" + contAgent + "')) derivedtbl GROUP BY scn, restow) a5 ON a.scn = a5.scn LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS d45      " +
                        "FROM ((select i.scn, i.containerno, i.restow from importitem i inner join (select w.scn, w.containerno, w.size, w.restowb from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' and (w.restowb = 1) AND (w.[size] = 45) " + Filter + "group by w.scn, w.containerno, w.size, w.restowb " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowb  where i.contagent='" + contAgent + "') " +
                            "union (select i.scn, i.containerno, i.restow from exportitem i inner join (select w1.scn, w1.containerno, w1.size, w1.restowb from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where wh1.craneno = 'SC' and (w1.restowb = 1) AND (w1.[size] = 45) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowb " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowb  where i.contagent='" + contAgent + "')) derivedtbl GROUP BY scn, restow) a6 ON a.scn = a6.scn LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS y20      " +
                        "FROM ((select i.scn, i.containerno, i.restow from importitem i inner join (select w.scn, w.containerno, w.size, w.restowy from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' and (w.restowy = 1) AND (w.[size] = 20) " + Filter + "group by w.scn, w.containerno, w.size, w.restowy " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowy  where i.contagent='" + contAgent + "') " +
                            "union (select i.scn, i.containerno, i.restow from exportitem i inner join (select w1.scn, w1.containerno, w1.size, w1.restowy from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where wh1.craneno = 'SC' and (w1.restowy = 1) AND (w1.[size] = 20) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowy " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowy  where i.contagent='" + contAgent + "')) derivedtbl GROUP BY scn, restow) a7 ON a.scn = a7.scn LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS y40      " +
                        "FROM ((select i.scn, i.containerno, i.restow from importitem i inner join (select w.scn, w.containerno, w.size, w.restowy from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' and (w.restowy = 1) AND (w.[size] = 40) " + Filter + "group by w.scn, w.containerno, w.size, w.restowy " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowy  where i.contagent='" + contAgent + "') " +
                            "union (select i.scn, i.containerno, i.restow from exportitem i inner join (select w1.scn, w1.containerno, w1.size, w1.restowy from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where wh1.craneno = 'SC' and (w1.restowy = 1) AND (w1.[size] = 40) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowy " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowy  where i.contagent='" + contAgent + "')) derivedtbl GROUP BY scn, restow) a8 ON a.scn = a8.scn LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS y45      " +
                        "FROM ((select i.scn, i.containerno, i.restow from importitem i inner join (select w.scn, w.containerno, w.size, w.restowy from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' and (w.restowy = 1) AND (w.[size] = 45) " + Filter + "group by w.scn, w.containerno, w.size, w.restowy " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowy  where i.contagent='" + contAgent + "') " +
                            "union (select i.scn, i.containerno, i.restow from exportitem i inner join (select w1.scn, w1.containerno, w1.size, w1.restowy from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where wh1.craneno = 'SC' and (w1.restowy = 1) AND (w1.[size] = 45) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowy " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowy  where i.contagent='" + contAgent + "')) derivedtbl GROUP BY scn, restow) a9 ON a.scn = a9.scn ";
	
            // Stored under a different table name from OpenWicRestowSplit, so both results can be
            // held in dsUser side by side.
            fFound = OpenTable("WICRESTOREVESSEL", sql, ref dsUser);

            return fFound;
        }

        /// <summary>
        /// Returns one row per scn, with the earliest start and latest end across all of that scn's
        /// wicdishdr headers and the minutes between them.
        /// </summary>
        public bool OpenWicWorkTime(string scn, string Filter)
        {
            bool fFound = false;

            string sql;

            // Only scn is placed in the SQL. The Filter argument is not referenced in the query.
            scn = EscapeSqlLiteral(scn);

            // The header column is spelled startime and is aliased to starttime in the output.
            // DATEDIFF counts minute boundaries crossed, so 08:00 to 11:30 gives WorkMin 210. If
            // either value is null, WorkMin is null. Subquery s makes the result empty when
            // wicdishdr has no rows for scn.
            sql = "SELECT s.scn, wt.starttime, wt.endtime, DATEDIFF([Minute], wt.starttime, wt.endtime) AS WorkMin " +
                          "FROM  (SELECT scn FROM wicdishdr WHERE (scn ='" + scn + "') GROUP BY scn) s " +
                          "LEFT OUTER JOIN (SELECT scn, MIN(startime) AS starttime, MAX(endtime) AS endtime FROM wicdishdr WHERE (scn ='" + scn + "') GROUP BY scn) wt on s.scn=wt.scn ";

            fFound = OpenTable("WICWORKTIME", sql, ref dsUser);

            return fFound;
        }

        /// <summary>
        /// Lists distinct scn and contAgent pairs found in importitem or exportitem. The UNION
        /// removes duplicates, so an agent present in both tables for the same scn appears once.
        /// </summary>
        public bool OpenImportItem(string Filter)
        {
            string sql;
            bool fFound;

            // Filter follows the table name directly, so it must be empty or supply its own WHERE
            // clause. The same text is applied to both tables, so any column it names must exist
            // in each.
            sql = "(Select scn, contAgent from importitem " + Filter + " group by scn, contAgent) " +
                " union (Select scn, contAgent from exportitem " + Filter + "  group by scn, contAgent) ";

            fFound = OpenTable("OpenImportItem", sql, ref dsUser);
            return fFound;
        }

        /// <summary>
        /// Distinct agents that have importitem rows for one scn, stored as "ImpAgent".
        /// </summary>
        public bool OpenImpAgent(string sScn)
        {
            string sql = "Select scn, contAgent from importitem where scn='" + EscapeSqlLiteral(sScn) + "' group by scn, contAgent";
            bool fFound = OpenTable("ImpAgent", sql, ref dsUser);
            return fFound;
        }

        /// <summary>
        /// Export counterpart of OpenImpAgent, reading exportitem and storing the result as
        /// "ExpAgent".
        /// </summary>
        public bool OpenExpAgent(string sScn)
        {
            string sql = "Select scn, contAgent from exportitem where scn='" + EscapeSqlLiteral(sScn) + "' group by scn, contAgent";
            bool fFound = OpenTable("ExpAgent", sql, ref dsUser);
            return fFound;
        }

        /// <summary>
        /// Lists each wicDelay row for scn with its length in minutes. The inner join on both Refno
        /// and scn drops delays that have no matching wicdishdr header. If several headers share
        /// the same scn and refno, the delay row is repeated once per header.
        /// </summary>
        public bool OpenWicDelayTime(string scn, string Filter)
        {
            // Filter comes after the closing WHERE parenthesis, so it must begin with AND (or be
            // empty). Example: a delay from 14:10 to 14:55 gives ttlMin 45.
            string sql = "SELECT d.scn, d.Refno, d.starttime, d.endtime, DATEDIFF([minute], d.starttime, d.endtime) AS ttlMin " +
                          " FROM wicDelay d INNER JOIN " +
                          " wicdishdr h ON d.Refno = h.refno AND d.scn = h.scn " +
                          " WHERE (d.scn = '" + EscapeSqlLiteral(scn) + "') " + Filter;

            bool fFound = OpenTable("WICDELAYTIME", sql, ref dsUser);

            return fFound;
        }

        /// <summary>
        /// Writes the printed flag, time and user of changed rows back to WrkBerthPerf in the
        /// voucher database. The dsUser parameter hides the field of the same name, so the caller's
        /// DataSet is what UpdateTable reads and may modify by ref. Returns true only when both the
        /// command setup and UpdateTable succeed.
        /// </summary>
        public bool UpdateStoragePrinted(string TableName, DataSet dsUser)
        {
            bool fAllOk = false;

            // The UPDATE command must be attached to adapter ad before UpdateTable runs, because
            // UpdateTable is given ad and the command comes from there. If setup fails, ErrMsg has
            // already been set by setStoragePrintedSQLCmd.
            bool fFailed = !setStoragePrintedSQLCmd();

            if (!fFailed)
            {
                // On a failed update the message comes from GetErrorMsg instead.
                fFailed = !(UpdateTable(TableName, ref ad, ref dsUser));
                if (!fFailed) fAllOk = true; else
                    ErrMsg = GetErrorMsg;
            }

            return fAllOk;
        }

        /// <summary>
        /// Sets updCmd's UPDATE text and parameters and makes it ad's UpdateCommand. Returns false,
        /// with ErrMsg set, only if an exception escapes these steps.
        /// </summary>
        private bool setStoragePrintedSQLCmd()
        {
            bool fOk = false;

            try
            {

                // The database name is taken from voucherdb as it stands at this moment.
                // OpenWicDelayTime1 is the method in this file that fills voucherdb from
                // configuration when it is empty. Rows are matched by VoucherNo alone, and the
                // three printed columns are overwritten from the row's values.
                updCmd.CommandText = "UPDATE " + voucherdb + ".dbo.WrkBerthPerf SET VouPrinted = @VouPrinted, VouPrintedOn=@VouPrintedOn, VouPrintedBy =@VouPrintedBy WHERE VoucherNo = @VoucherNo";

                // This call catches its own exceptions and only records ErrMsg, so a failure
                // inside it does not stop fOk from being set to true.
                setStoragePrintedSQLParameter(ref updCmd);
                ad.UpdateCommand = updCmd;

                fOk = true;

            }
            catch (Exception ex) { ErrMsg = "setStoragePrintedSQLCmd : " + ex.Message; }

            return fOk;
        }

        /// <summary>
        /// Binds each parameter to a DataTable column by source column name, so the adapter fills
        /// the parameters from every modified row as it updates.
        /// </summary>
        private void setStoragePrintedSQLParameter(ref SqlCommand cmd)
        {
            try
            {
                // The connection is reassigned from GetConnection on each call, so the shared
                // command always uses the connection returned at setup time.
                cmd.Connection = GetConnection;
                // updCmd is shared and reused. Clearing stops parameters from an earlier call from
                // piling up next to the new ones.
                cmd.Parameters.Clear();
                cmd.Parameters.Add(new SqlParameter("@VoucherNo", SqlDbType.NVarChar, 15, "VoucherNo"));
                cmd.Parameters.Add(new SqlParameter("@VouPrinted", SqlDbType.Bit, 1, "VouPrinted"));
                cmd.Parameters.Add(new SqlParameter("@VouPrintedOn", SqlDbType.DateTime, 8, "VouPrintedOn"));
                cmd.Parameters.Add(new SqlParameter("@VouPrintedBy", SqlDbType.NVarChar, 10, "VouPrintedBy"));

            }
            catch (Exception ex) { ErrMsg = "setStoragePrintedSQLParameter : " + ex.Message; }
        }

        /// <summary>
        /// Despite its name, reads wicdishdr header rows for scn that have a WrkBerthPerf voucher
        /// matching vouNo, with minutes from startime to endtime. Example: 10:00 to 10:45 gives
        /// ttlMin 45. The join is on scn only, so each header is repeated once for every voucher
        /// row with that scn and voucher number. Filter must begin with AND or be empty.
        /// </summary>
        public bool OpenWicDelayTime1(string scn, string vouNo, string Filter)
        {
            string sql ;
            bool fFound;

            sql = " SELECT h.scn, h.Refno, h.startime, h.endtime, DATEDIFF([minute], h.startime, h.endtime) AS ttlMin " +
                          " FROM wicdishdr h " +
                          " inner join kpcvoucher.dbo.WrkBerthPerf w on h.scn = w.scn "+
                          " WHERE (w.scn = '" + EscapeSqlLiteral(scn) + "') and (w.voucherno = '"+EscapeSqlLiteral(vouNo)+"') " + Filter;

            // Lazily loads voucherdb from the VoucherSqlDatabase app setting. The value then stays
            // in the field and is also used by later setStoragePrintedSQLCmd calls.
            if (voucherdb == "" || voucherdb == null) voucherdb = System.Configuration.ConfigurationManager.AppSettings["VoucherSqlDatabase"];
            // Replace swaps every occurrence of the literal database name in the finished text for
            // voucherdb, so this runs after the whole statement is assembled.
            sql = sql.Replace("kpcvoucher", voucherdb);


            // Stored as "WICDELAYTIME1", separate from OpenWicDelayTime's "WICDELAYTIME" table.
            fFound = OpenTable("WICDELAYTIME1", sql, ref dsUser);

            return fFound;
        }

    

    }


}
