/*
 * Counts restowed containers for one scn value, split by three restow flag columns on wic
 * (restowV, restowb, restowy) and three sizes (20, 40, 45), and passes the resulting single-row
 * query to the inherited OpenTable. Both methods build the same nine-way LEFT JOIN and differ only
 * in the crane condition on the wicdishdr header joined to each wic row. OpenWicRestow keeps rows
 * whose header crane is not 'SC' or is missing, while OpenWicRestowVessel keeps only rows whose
 * header crane is 'SC'. The caller's Filter text is spliced unchanged into every inner wic query,
 * eighteen times per method.
 */
using System;
using System.Data.SqlClient;
using SolvoRio.MSSqlConnect;
namespace SolvoRio.SyriTia.Inquiry
{
    public partial class InquirySql : SqlBaseLib 
    {
        /// <summary>
        /// Builds and runs the non-'SC' variant. The loaded row has scn plus nine counts: k20, k40
        /// and k45 come from restowV, d20, d40 and d45 from restowb, and y20, y40 and y45 from
        /// restowy, each for the size in its name. Each count is the number of distinct containers
        /// found, and a count with no matching container comes back as 0 through isnull, not NULL.
        /// The row exists only if WIC holds at least one row for scn, because the anchor subquery a
        /// drives every LEFT JOIN; otherwise the query yields zero rows, not a row of zeros.
        /// </summary>
        public bool OpenWicRestow(string scn, string Filter)
        {
            // Filter is appended after the size test and directly before group by in all eighteen
            // inner wic queries. A non-empty value must therefore continue the WHERE clause, for
            // example by starting with AND, and must end with a space or closing parenthesis so
            // that it does not run into group by. A null Filter concatenates as an empty string.
            // The same text lands in branches aliased w/wh and w1/wh1, so it cannot name either
            // alias. An unqualified scn or refno would be ambiguous, because both wic and
            // wicdishdr have those columns.
            string SqlStatement;
            // Single quotes are doubled so that scn stays inside the quoted literal of the anchor
            // subquery; a value such as O'X is written as O''X and SQL Server reads it back as
            // O'X. Without the doubling, a quote in scn would end the literal early, and the
            // statement would fail to parse or compare against a different string. A null scn
            // becomes an empty string, not a SQL NULL. Only the anchor uses scn. The nine count
            // subqueries logically cover every scn value and are narrowed only when LEFT JOINed on
            // a.scn, so Filter is the only input that restricts the inner queries themselves.
            string safeScn = (scn ?? string.Empty).Replace("'", "''");

            // In each block, the inner wic query keeps rows with the flag equal to 1, the block's
            // size and the crane condition. It then groups by scn, containerno, size and flag so
            // that a container with several wic rows appears once. That set is inner-joined
            // separately to importitem and exportitem on scn, containerno and i.restow equal to
            // the flag, so only items whose own restow is 1 qualify. UNION, not UNION ALL, merges
            // both item lists and drops repeated (scn, containerno, restow) triples, so a
            // container in both tables counts once. The outer GROUP BY scn, restow yields one
            // count per scn, because restow is always 1 there.
            SqlStatement = " SELECT  a.scn, isnull(k20,0) as k20, isnull(k40,0) as k40, isnull(k45,0) as k45, isnull(d20,0) as d20, isnull(d40,0) as d40, isnull(d45,0) as d45, isnull(y20,0) as y20, isnull(y40,0) as y40, isnull(y45,0) as y45 " +
                           " FROM (SELECT     scn, COUNT(*) AS DUMMY FROM WIC WHERE scn = '" + safeScn + "' GROUP BY scn) a " +
                           " LEFT OUTER JOIN (SELECT     scn, COUNT(*) AS k20 " +
                           "      FROM ((select i.scn, i.containerno, i.restow " +
                           "           from importitem i inner join " +
                           "           (select w.scn, w.containerno, w.size, w.restowV " +
                           "           from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno  where (wh.craneno <> 'SC' or wh.craneno is null) " +
                           "           and (w.restowV = 1) AND (w.[size] = 20) " + Filter + "group by w.scn, w.containerno, w.size, w.restowV " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowV " +
                           "           ) union " +
                           "           (select i.scn, i.containerno, i.restow " +
                           "           from exportitem i inner join " +
                           "           (select w1.scn, w1.containerno, w1.size, w1.restowV " +
                           "           from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno  where (wh1.craneno <> 'SC' or wh1.craneno is null) " +
                           "           and (w1.restowV = 1) AND (w1.[size] = 20) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowV " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowV " +
                           "           ) " +
                           "      ) derivedtbl " +
                           "      GROUP BY scn, restow) a1 ON a.scn = a1.scn " +
                           " LEFT OUTER JOIN (SELECT     scn, COUNT(*) AS k40 " +
                           "      FROM ((select i.scn, i.containerno, i.restow " +
                           "           from importitem i inner join " +
                           "           (select w.scn, w.containerno, w.size, w.restowV " +
                           "           from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno  where (wh.craneno <> 'SC' or wh.craneno is null)  " +
                           "           and (w.restowV = 1) AND (w.[size] = 40) " + Filter + "group by w.scn, w.containerno, w.size, w.restowV " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowV " +
                           "           ) union " +
                           "           (select i.scn, i.containerno, i.restow " +
                           "           from exportitem i inner join " +
                           "           (select w1.scn, w1.containerno, w1.size, w1.restowV " +
                           "           from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno  where (wh1.craneno <> 'SC' or wh1.craneno is null)  " +
                           "           and (w1.restowV = 1) AND (w1.[size] = 40) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowV " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowV " +
                           "           ) " +
                           "      ) derivedtbl " +
                           "      GROUP BY scn, restow) a2 ON a.scn = a2.scn " +
                           " LEFT OUTER JOIN (SELECT     scn, COUNT(*) AS k45 " +
                           "      FROM ((select i.scn, i.containerno, i.restow " +
                           "           from importitem i inner join " +
                           "           (select w.scn, w.containerno, w.size, w.restowV " +
                           "           from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno  where (wh.craneno <> 'SC' or wh.craneno is null) " +
                           "           and (w.restowV = 1) AND (w.[size] = 45) " + Filter + "group by w.scn, w.containerno, w.size, w.restowV " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowV " +
                           "           ) union " +
                           "           (select i.scn, i.containerno, i.restow " +
                           "           from exportitem i inner join " +
                           "           (select w1.scn, w1.containerno, w1.size, w1.restowV " +
                           "           from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno  where (wh1.craneno <> 'SC' or wh1.craneno is null)  " +
                           "           and (w1.restowV = 1) AND (w1.[size] = 45) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowV " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowV " +
                           "           ) " +
                           "      ) derivedtbl " +
                           "      GROUP BY scn, restow) a3 ON a.scn = a3.scn " +
                           " LEFT OUTER JOIN (SELECT     scn, COUNT(*) AS d20 " +
                           "      FROM ((select i.scn, i.containerno, i.restow " +
                           "           from importitem i inner join " +
                           "           (select w.scn, w.containerno, w.size, w.restowb " +
                           "           from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno  where (wh.craneno <> 'SC' or wh.craneno is null)  " +
                           "           and (w.restowb = 1) AND (w.[size] = 20) " + Filter + "group by w.scn, w.containerno, w.size, w.restowb " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowb " +
                           "           ) union " +
                           "           (select i.scn, i.containerno, i.restow " +
                           "           from exportitem i inner join " +
                           "           (select w1.scn, w1.containerno, w1.size, w1.restowb " +
                           "           from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno  where (wh1.craneno <> 'SC' or wh1.craneno is null)  " +
                           "           and (w1.restowb = 1) AND (w1.[size] = 20) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowb " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowb " +
                           "           ) " +
                           "      ) derivedtbl " +
                           "      GROUP BY scn, restow) a4 ON a.scn = a4.scn " +
                           " LEFT OUTER JOIN (SELECT     scn, COUNT(*) AS d40 " +
                           "      FROM ((select i.scn, i.containerno, i.restow " +
                           "           from importitem i inner join " +
                           "           (select w.scn, w.containerno, w.size, w.restowb " +
                           "           from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno  where (wh.craneno <> 'SC' or wh.craneno is null)  " +
                           "           and (w.restowb = 1) AND (w.[size] = 40) " + Filter + "group by w.scn, w.containerno, w.size, w.restowb " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowb " +
                           "           ) union " +
                           "           (select i.scn, i.containerno, i.restow " +
                           "           from exportitem i inner join " +
                           "           (select w1.scn, w1.containerno, w1.size, w1.restowb " +
                           "           from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno  where (wh1.craneno <> 'SC' or wh1.craneno is null)  " +
                           "           and (w1.restowb = 1) AND (w1.[size] = 40) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowb " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowb " +
                           "           ) " +
                           "      ) derivedtbl " +
                           "      GROUP BY scn, restow) a5 ON a.scn = a5.scn " +
                           " LEFT OUTER JOIN (SELECT     scn, COUNT(*) AS d45 " +
                           "      FROM ((select i.scn, i.containerno, i.restow " +
                           "           from importitem i inner join " +
                           "           (select w.scn, w.containerno, w.size, w.restowb " +
                           "           from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno  where  (wh.craneno <> 'SC' or wh.craneno is null)  " +
                           "           and (w.restowb = 1) AND (w.[size] = 45) " + Filter + "group by w.scn, w.containerno, w.size, w.restowb " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowb " +
                           "           ) union " +
                           "           (select i.scn, i.containerno, i.restow " +
                           "           from exportitem i inner join " +
                           "           (select w1.scn, w1.containerno, w1.size, w1.restowb " +
                           "           from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno  where  (wh1.craneno <> 'SC' or wh1.craneno is null)  " +
                           "           and (w1.restowb = 1) AND (w1.[size] = 45) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowb " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowb " +
                           "           ) " +
                           "      ) derivedtbl " +
                           "      GROUP BY scn, restow) a6 ON a.scn = a6.scn " +
                           " LEFT OUTER JOIN (SELECT     scn, COUNT(*) AS y20 " +
                           "      FROM ((select i.scn, i.containerno, i.restow " +
                           "           from importitem i inner join " +
                           "           (select w.scn, w.containerno, w.size, w.restowy " +
                           "           from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno  where  (wh.craneno <> 'SC' or wh.craneno is null)  " +
                           "           and (w.restowy = 1) AND (w.[size] = 20) " + Filter + "group by w.scn, w.containerno, w.size, w.restowy " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowy " +
                           "           ) union " +
                           "           (select i.scn, i.containerno, i.restow " +
                           "           from exportitem i inner join " +
                           "           (select w1.scn, w1.containerno, w1.size, w1.restowy " +
                           "           from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where  (wh1.craneno <> 'SC' or wh1.craneno is null)   " +
                           "           and (w1.restowy = 1) AND (w1.[size] = 20) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowy " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowy " +
                           "           ) " +
                           "      ) derivedtbl " +
                           "      GROUP BY scn, restow) a7 ON a.scn = a7.scn " +
                           " LEFT OUTER JOIN (SELECT     scn, COUNT(*) AS y40 " +
                           "      FROM ((select i.scn, i.containerno, i.restow " +
                           "           from importitem i inner join " +
                           "           (select w.scn, w.containerno, w.size, w.restowy " +
                           "           from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno  where (wh.craneno <> 'SC' or wh.craneno is null)  " +
                           "           and (w.restowy = 1) AND (w.[size] = 40) " + Filter + "group by w.scn, w.containerno, w.size, w.restowy " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowy " +
                           "           ) union " +
                           "           (select i.scn, i.containerno, i.restow " +
                           "           from exportitem i inner join " +
                           "           (select w1.scn, w1.containerno, w1.size, w1.restowy " +
                           "           from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno  where (wh1.craneno <> 'SC' or wh1.craneno is null)  " +
                           "           and (w1.restowy = 1) AND (w1.[size] = 40) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowy " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowy " +
                           "           ) " +
                           "      ) derivedtbl " +
                           "      GROUP BY scn, restow) a8 ON a.scn = a8.scn " +
                           " LEFT OUTER JOIN (SELECT     scn, COUNT(*) AS y45 " +
                           "      FROM ((select i.scn, i.containerno, i.restow " +
                           "           from importitem i inner join " +
                           "           (select w.scn, w.containerno, w.size, w.restowy " +
                           "           from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno  where (wh.craneno <> 'SC' or wh.craneno is null)  " +
                           "           and (w.restowy = 1) AND (w.[size] = 45) " + Filter + "group by w.scn, w.containerno, w.size, w.restowy " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowy " +
                           "           ) union " +
                           "           (select i.scn, i.containerno, i.restow " +
                           "           from exportitem i inner join " +
                           "           (select w1.scn, w1.containerno, w1.size, w1.restowy " +
                           "           from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno  where (wh1.craneno <> 'SC' or wh1.craneno is null)  " +
                           "           and (w1.restowy = 1) AND (w1.[size] = 45) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowy" +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowy " +
                           "           ) " +
                           "      ) derivedtbl " +
                           "      GROUP BY scn, restow) a9 ON a.scn = a9.scn ";

            // The boolean from OpenTable is returned unchanged, and this method adds no checks of
            // its own, so how a failed query is reported depends entirely on OpenTable. The name
            // argument is WICRESTORE here and WICRESTOREVESSEL in OpenWicRestowVessel, with the
            // same dsUser passed by reference in both. Nothing is kept between calls: every call
            // rebuilds the whole statement from scn and Filter, so repeating a call with the same
            // arguments sends identical SQL text.
            return OpenTable("WICRESTORE", SqlStatement, ref dsUser);
        }

        /// <summary>
        /// Produces the same counts as OpenWicRestow, but for wic rows whose wicdishdr header has
        /// crane 'SC'. Because wh.craneno = 'SC' sits in the WHERE clause, rows with no header or a
        /// NULL crane fail the test, so the LEFT OUTER JOIN to wicdishdr behaves like an inner join
        /// here. Compared with the other method's condition (not 'SC' or NULL), each joined wic and
        /// header row passes exactly one of the two. A container can still be counted by both
        /// methods if its wic rows for the same flag and size sit under different headers, one 'SC'
        /// and one not.
        /// </summary>
        public bool OpenWicRestowVessel(string scn, string Filter)
        {
            // As in OpenWicRestow, the nine blocks share one shape and differ only in flag column,
            // size and join alias a1 to a9. Here every block also carries the 'SC' crane test on
            // both its w and w1 branches. A change to the counting logic therefore has to be
            // repeated in all nine blocks of both methods, or the two variants stop counting the
            // same way apart from the crane split. The inner alias a and the name derivedtbl are
            // reused inside each block. They are scoped to that block's subquery and do not clash
            // with the outer anchor alias a.
            string SqlStatement;
            // Escaped exactly as in OpenWicRestow. The anchor subquery does not depend on the
            // crane condition, so for the same scn both methods either load one row or load none;
            // only the counts can differ. Filter follows the same rules as in OpenWicRestow. Here
            // it sits after the 'SC' crane test and the size test, so it narrows only rows that
            // already belong to an 'SC' header.
            string safeScn = (scn ?? string.Empty).Replace("'", "''");

            // Example with scn S. C1 is 20 ft with restowV 1 under an 'SC' header and appears in
            // importitem and exportitem, both with restow 1, so UNION keeps one (S, C1, 1) triple.
            // C2 is 20 ft with restowV 1 in two wic rows under two 'SC' headers; the inner GROUP
            // BY collapses them, and its exportitem row has restow 1. C3 is 40 ft with restowb 1
            // but no header, so its NULL crane fails craneno = 'SC'. The loaded row is S with k20
            // = 2 and every other count 0. OpenWicRestow would count C3 in d40 if an item row for
            // it has restow 1.
            SqlStatement = " SELECT  a.scn, isnull(k20,0) as k20, isnull(k40,0) as k40, isnull(k45,0) as k45, isnull(d20,0) as d20, isnull(d40,0) as d40, isnull(d45,0) as d45, isnull(y20,0) as y20, isnull(y40,0) as y40, isnull(y45,0) as y45 " +
                           " FROM (SELECT     scn, COUNT(*) AS DUMMY FROM WIC WHERE scn = '" + safeScn + "' GROUP BY scn) a " +
                           " LEFT OUTER JOIN (SELECT     scn, COUNT(*) AS k20 " +
                           "      FROM ((select i.scn, i.containerno, i.restow " +
                           "           from importitem i inner join " +
                           "           (select w.scn, w.containerno, w.size, w.restowV " +
                           "           from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' " +
                           "           and (w.restowV = 1) AND (w.[size] = 20) " + Filter + "group by w.scn, w.containerno, w.size, w.restowV " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowV " +
                           "           ) union " +
                           "           (select i.scn, i.containerno, i.restow " +
                           "           from exportitem i inner join " +
                           "           (select w1.scn, w1.containerno, w1.size, w1.restowV " +
                           "           from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where wh1.craneno = 'SC' " +
                           "           and (w1.restowV = 1) AND (w1.[size] = 20) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowV " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowV " +
                           "           ) " +
                           "      ) derivedtbl " +
                           "      GROUP BY scn, restow) a1 ON a.scn = a1.scn " +
                           " LEFT OUTER JOIN (SELECT     scn, COUNT(*) AS k40 " +
                           "      FROM ((select i.scn, i.containerno, i.restow " +
                           "           from importitem i inner join " +
                           "           (select w.scn, w.containerno, w.size, w.restowV " +
                           "           from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' " +
                           "           and (w.restowV = 1) AND (w.[size] = 40) " + Filter + "group by w.scn, w.containerno, w.size, w.restowV " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowV " +
                           "           ) union " +
                           "           (select i.scn, i.containerno, i.restow " +
                           "           from exportitem i inner join " +
                           "           (select w1.scn, w1.containerno, w1.size, w1.restowV " +
                           "           from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where wh1.craneno = 'SC' " +
                           "           and (w1.restowV = 1) AND (w1.[size] = 40) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowV " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowV " +
                           "           ) " +
                           "      ) derivedtbl " +
                           "      GROUP BY scn, restow) a2 ON a.scn = a2.scn " +
                           " LEFT OUTER JOIN (SELECT     scn, COUNT(*) AS k45 " +
                           "      FROM ((select i.scn, i.containerno, i.restow " +
                           "           from importitem i inner join " +
                           "           (select w.scn, w.containerno, w.size, w.restowV " +
                           "           from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' " +
                           "           and (w.restowV = 1) AND (w.[size] = 45) " + Filter + "group by w.scn, w.containerno, w.size, w.restowV " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowV " +
                           "           ) union " +
                           "           (select i.scn, i.containerno, i.restow " +
                           "           from exportitem i inner join " +
                           "           (select w1.scn, w1.containerno, w1.size, w1.restowV " +
                           "           from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where wh1.craneno = 'SC' " +
                           "           and (w1.restowV = 1) AND (w1.[size] = 45) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowV " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowV " +
                           "           ) " +
                           "      ) derivedtbl " +
                           "      GROUP BY scn, restow) a3 ON a.scn = a3.scn " +
                           " LEFT OUTER JOIN (SELECT     scn, COUNT(*) AS d20 " +
                           "      FROM ((select i.scn, i.containerno, i.restow " +
                           "           from importitem i inner join " +
                           "           (select w.scn, w.containerno, w.size, w.restowb " +
                           "           from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' " +
                           "           and (w.restowb = 1) AND (w.[size] = 20) " + Filter + "group by w.scn, w.containerno, w.size, w.restowb " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowb " +
                           "           ) union " +
                           "           (select i.scn, i.containerno, i.restow " +
                           "           from exportitem i inner join " +
                           "           (select w1.scn, w1.containerno, w1.size, w1.restowb " +
                           "           from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where wh1.craneno = 'SC' " +
                           "           and (w1.restowb = 1) AND (w1.[size] = 20) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowb " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowb " +
                           "           ) " +
                           "      ) derivedtbl " +
                           "      GROUP BY scn, restow) a4 ON a.scn = a4.scn " +
                           " LEFT OUTER JOIN (SELECT     scn, COUNT(*) AS d40 " +
                           "      FROM ((select i.scn, i.containerno, i.restow " +
                           "           from importitem i inner join " +
                           "           (select w.scn, w.containerno, w.size, w.restowb " +
                           "           from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' " +
                           "           and (w.restowb = 1) AND (w.[size] = 40) " + Filter + "group by w.scn, w.containerno, w.size, w.restowb " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowb " +
                           "           ) union " +
                           "           (select i.scn, i.containerno, i.restow " +
                           "           from exportitem i inner join " +
                           "           (select w1.scn, w1.containerno, w1.size, w1.restowb " +
                           "           from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where wh1.craneno = 'SC' " +
                           "           and (w1.restowb = 1) AND (w1.[size] = 40) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowb " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowb " +
                           "           ) " +
                           "      ) derivedtbl " +
                           "      GROUP BY scn, restow) a5 ON a.scn = a5.scn " +
                           " LEFT OUTER JOIN (SELECT     scn, COUNT(*) AS d45 " +
                           "      FROM ((select i.scn, i.containerno, i.restow " +
                           "           from importitem i inner join " +
                           "           (select w.scn, w.containerno, w.size, w.restowb " +
                           "           from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where  wh.craneno = 'SC' " +
                           "           and (w.restowb = 1) AND (w.[size] = 45) " + Filter + "group by w.scn, w.containerno, w.size, w.restowb " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowb " +
                           "           ) union " +
                           "           (select i.scn, i.containerno, i.restow " +
                           "           from exportitem i inner join " +
                           "           (select w1.scn, w1.containerno, w1.size, w1.restowb " +
                           "           from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where  wh1.craneno = 'SC' " +
                           "           and (w1.restowb = 1) AND (w1.[size] = 45) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowb " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowb " +
                           "           ) " +
                           "      ) derivedtbl " +
                           "      GROUP BY scn, restow) a6 ON a.scn = a6.scn " +
                           " LEFT OUTER JOIN (SELECT     scn, COUNT(*) AS y20 " +
                           "      FROM ((select i.scn, i.containerno, i.restow " +
                           "           from importitem i inner join " +
                           "           (select w.scn, w.containerno, w.size, w.restowy " +
                           "           from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where  wh.craneno = 'SC' " +
                           "           and (w.restowy = 1) AND (w.[size] = 20) " + Filter + "group by w.scn, w.containerno, w.size, w.restowy " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowy " +
                           "           ) union " +
                           "           (select i.scn, i.containerno, i.restow " +
                           "           from exportitem i inner join " +
                           "           (select w1.scn, w1.containerno, w1.size, w1.restowy " +
                           "           from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where  wh1.craneno = 'SC' " +
                           "           and (w1.restowy = 1) AND (w1.[size] = 20) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowy " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowy " +
                           "           ) " +
                           "      ) derivedtbl " +
                           "      GROUP BY scn, restow) a7 ON a.scn = a7.scn " +
                           " LEFT OUTER JOIN (SELECT     scn, COUNT(*) AS y40 " +
                           "      FROM ((select i.scn, i.containerno, i.restow " +
                           "           from importitem i inner join " +
                           "           (select w.scn, w.containerno, w.size, w.restowy " +
                           "           from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where  wh.craneno = 'SC' " +
                           "           and (w.restowy = 1) AND (w.[size] = 40) " + Filter + "group by w.scn, w.containerno, w.size, w.restowy " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowy " +
                           "           ) union " +
                           "           (select i.scn, i.containerno, i.restow " +
                           "           from exportitem i inner join " +
                           "           (select w1.scn, w1.containerno, w1.size, w1.restowy " +
                           "           from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where  wh1.craneno = 'SC' " +
                           "           and (w1.restowy = 1) AND (w1.[size] = 40) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowy " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowy " +
                           "           ) " +
                           "      ) derivedtbl " +
                           "      GROUP BY scn, restow) a8 ON a.scn = a8.scn " +
                           " LEFT OUTER JOIN (SELECT     scn, COUNT(*) AS y45 " +
                           "      FROM ((select i.scn, i.containerno, i.restow " +
                           "           from importitem i inner join " +
                           "           (select w.scn, w.containerno, w.size, w.restowy " +
                           "           from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' " +
                           "           and (w.restowy = 1) AND (w.[size] = 45) " + Filter + "group by w.scn, w.containerno, w.size, w.restowy " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowy " +
                           "           ) union " +
                           "           (select i.scn, i.containerno, i.restow " +
                           "           from exportitem i inner join " +
                           "           (select w1.scn, w1.containerno, w1.size, w1.restowy " +
                           "           from wic w1 left outer join wicdishdr wh1 on w1.scn=wh1.scn and w1.refno=wh1.refno where wh1.craneno = 'SC'  " +
                           "           and (w1.restowy = 1) AND (w1.[size] = 45) " + Filter + "group by w1.scn, w1.containerno, w1.size, w1.restowy " +
                           "           ) a  on i.scn=a.scn and i.containerno=a.containerno and i.restow=a.restowy " +
                           "           ) " +
                           "      ) derivedtbl " +
                           "      GROUP BY scn, restow) a9 ON a.scn = a9.scn ";

            // Returns OpenTable's boolean as is and leaves failure handling to OpenTable. The two
            // methods read complementary crane conditions, so adding a count from each gives the
            // number of containers found by either, minus any container whose wic rows for that
            // flag and size sit under both an 'SC' and a non-'SC' header. Such a container is
            // counted by both methods. A caller wanting a single combined figure has to take this
            // into account, because nothing here merges the two results.
            return OpenTable("WICRESTOREVESSEL", SqlStatement, ref dsUser);
        }

    
    }
}
