/*
 * Counts, for one scn, the exportItem rows with transhipment = 1, split into six columns by
 * contStatus (MT or FCL) and size (20, 40 or 45), counting only containers that also appear in
 * wic. The four methods build the same query shape and differ on two points: whether they keep wic
 * rows whose wicdishdr header has craneno 'SC' or those whose header is not 'SC' or absent, and
 * whether rows are limited to one contagent. Each query starts from a base row drawn from
 * exportItem for the scn and left-joins the six counts onto it. The SQL text goes to OpenTable
 * with the shared dsUser under a fixed table name, and each method returns OpenTable's bool. The
 * caller's Filter is raw SQL appended to the WHERE of all six counts.
 */
#region Namespaces

using System;
using SolvoRio.MSSqlConnect;

#endregion Namespaces

namespace SolvoRio.SyriTia.Inquiry
{
    public partial class InquirySql : SqlBaseLib
    {
        #region mthInquiry

        /// <summary>
        /// Counts one scn and one contagent, keeping wic rows whose wicdishdr header has a craneno
        /// other than 'SC' or has no header at all. A container with at least one such wic row is
        /// counted here, even if it also has wic rows under an 'SC' header.
        /// </summary>
        public bool OpenWicTranshipExp(string scn, string contAgent, string Filter)
        {

            string strSql;
            bool State;

            // scn and contAgent pass through EscapeSqlLiteral before being placed between single
            // quotes. Filter does not; it goes straight into the SQL text. It should therefore be
            // empty or a fragment starting with AND, such as " AND loaded = 1". A null Filter adds
            // nothing, because C# concatenation treats null as an empty string.
            scn = EscapeSqlLiteral(scn);
            contAgent = EscapeSqlLiteral(contAgent);

            // Inside each count, wic is left-joined to wicdishdr on scn and refno, filtered on
            // craneno, and grouped to distinct (scn, containerno, size). For example, three
            // qualifying wic rows of size 20 for one container collapse to one group, so its
            // exportItem row is counted once. If wic lists that container under sizes 20 and 40,
            // there are two groups, and the exportItem row is counted twice in the column for its
            // own size. That size is exportItem's, because derivedtbl takes i.size. Filter follows
            // the contagent test in all six counts and may use derivedtbl columns such as loaded
            // or contagent.
            strSql = @"SELECT a.scn, mt20, mt40, mt45, fcl20, fcl40, fcl45 FROM (SELECT     SCN, COUNT(*) AS DUMMY 
                     FROM exportItem WHERE scn = '" + scn + @"'
and contagent = '" + contAgent + @"' 
             GROUP BY scn) a LEFT OUTER JOIN
                  (SELECT     scn, contStatus, COUNT(*) AS mt20
                       FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.transhipment, i.contagent from exportItem i 
inner join (select w.scn, w.containerno, w.size from wic w 
left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno
where (wh.craneno <> 'SC' or wh.craneno is null) 
group by w.scn, w.containerno, w.size ) a 
on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl
                       WHERE      (contStatus = 'MT') AND ([size] = 20) AND transhipment = 1 and scn ='" + scn + @"'
and contagent = '" + contAgent + @"'" + Filter + @"
                       GROUP BY scn, contStatus) a1 ON a.SCN = a1.scn LEFT OUTER JOIN
                  (SELECT     scn, contStatus, COUNT(*) AS mt40
                       FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.transhipment, i.contagent from exportItem i 
inner join (select w.scn, w.containerno, w.size from wic w 
left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno
where (wh.craneno <> 'SC' or wh.craneno is null) 
group by w.scn, w.containerno, w.size ) a 
on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl
                       WHERE      (contStatus = 'MT') AND ([size] = 40) AND transhipment = 1 and scn ='" + scn + @"'
and contagent = '" + contAgent + @"'" + Filter + @"
                       GROUP BY scn, contStatus) a2 ON a.scn = a2.scn LEFT OUTER JOIN
                  (SELECT     scn, contStatus, COUNT(*) AS mt45
                       FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.transhipment, i.contagent from exportItem i 
inner join (select w.scn, w.containerno, w.size from wic w 
left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno
where (wh.craneno <> 'SC' or wh.craneno is null) 
group by w.scn, w.containerno, w.size ) a 
on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl
                       WHERE      (contStatus = 'MT') AND ([size] = 45) AND transhipment = 1 and scn ='" + scn + @"'
and contagent = '" + contAgent + @"'" + Filter + @"
                       GROUP BY scn, contStatus) a3 ON a.scn = a3.scn LEFT OUTER JOIN
                  (SELECT     scn, contStatus, COUNT(*) AS FCL20
                       FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.transhipment, i.contagent from exportItem i 
inner join (select w.scn, w.containerno, w.size from wic w 
left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno
where (wh.craneno <> 'SC' or wh.craneno is null) 
group by w.scn, w.containerno, w.size ) a 
on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl
                       WHERE      (contStatus = 'FCL') AND ([size] = 20) AND transhipment = 1 and scn ='" + scn + @"'
and contagent = '" + contAgent + @"'" + Filter + @"
                       GROUP BY scn, contStatus) a4 ON a.scn = a4.scn LEFT OUTER JOIN
                  (SELECT     scn, contStatus, COUNT(*) AS FCL40
                       FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.transhipment, i.contagent from exportItem i 
inner join (select w.scn, w.containerno, w.size from wic w 
left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno
where (wh.craneno <> 'SC' or wh.craneno is null) 
group by w.scn, w.containerno, w.size ) a 
on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl
                       WHERE      (contStatus = 'FCL') AND ([size] = 40) AND transhipment = 1 and scn ='" + scn + @"'
and contagent = '" + contAgent + @"'" + Filter + @"
                       GROUP BY scn, contStatus) a5 ON a.scn = a5.scn LEFT OUTER JOIN
                  (SELECT     scn, contStatus, COUNT(*) AS FCL45
                       FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.transhipment, i.contagent from exportItem i 
inner join (select w.scn, w.containerno, w.size from wic w 
left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno
where (wh.craneno <> 'SC' or wh.craneno is null) 
group by w.scn, w.containerno, w.size ) a 
on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl
                       WHERE      (contStatus = 'FCL') AND ([size] = 45) AND transhipment = 1 and scn ='" + scn + @"'
and contagent = '" + contAgent + @"'" + Filter + @"
                       GROUP BY scn, contStatus) a6 ON a.scn = a6.scn ";

            // The base derived table a yields one row when exportItem has any row for this scn and
            // contagent, and no row otherwise. A combination with no matching rows comes back
            // NULL, not 0. OpenWicTranshipExpNoSplit stores its result under the same name
            // "WICTRANSHIPEXP", so code that reads the table by name gets either method's output
            // alike.
            State = OpenTable("WICTRANSHIPEXP", strSql, ref dsUser);
            return State;
        }

        /// <summary>
        /// Mirrors OpenWicTranshipExp, but keeps only wic rows whose header has craneno = 'SC'.
        /// NULL never equals 'SC', so wic rows with no matching wicdishdr header drop out here,
        /// although the other method counts them. A container with one wic row under an 'SC' header
        /// and another under a different header is counted by both methods.
        /// </summary>
        public bool OpenWicTranshipExpVessel(string scn, string contAgent, string Filter)
        {

            string strSql;
            bool State;

            // Escaping and Filter handling are the same as in OpenWicTranshipExp. Only scn and
            // contAgent are escaped, and Filter is spliced in as written.
            scn = EscapeSqlLiteral(scn);
            contAgent = EscapeSqlLiteral(contAgent);

            // The base row still comes from exportItem alone, without the craneno test. So a scn
            // and contagent with export items but no containers under an 'SC' header return one
            // row with all six counts NULL, rather than an empty result.
            strSql = @"SELECT a.scn, mt20, mt40, mt45, fcl20, fcl40, fcl45 FROM 
                  (SELECT     SCN, COUNT(*) AS DUMMY 
                     FROM exportItem WHERE scn = '" + scn + @"'
and contagent = '" + contAgent + @"' 
             GROUP BY scn) a LEFT OUTER JOIN
                  (SELECT     scn, contStatus, COUNT(*) AS mt20
                       FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.transhipment, i.contagent from exportItem i 
inner join (select w.scn, w.containerno, w.size from wic w 
left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno
where wh.craneno = 'SC'
group by w.scn, w.containerno, w.size ) a 
on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl
                       WHERE      (contStatus = 'MT') AND ([size] = 20) AND transhipment = 1 and scn ='" + scn + @"'
and contagent = '" + contAgent + @"'" + Filter + @"
                       GROUP BY scn, contStatus) a1 ON a.SCN = a1.scn LEFT OUTER JOIN
                  (SELECT     scn, contStatus, COUNT(*) AS mt40
                       FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.transhipment, i.contagent from exportItem i 
inner join (select w.scn, w.containerno, w.size from wic w 
left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno
where wh.craneno = 'SC'
group by w.scn, w.containerno, w.size ) a 
on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl
                       WHERE      (contStatus = 'MT') AND ([size] = 40) AND transhipment = 1 and scn ='" + scn + @"'
and contagent = '" + contAgent + @"'" + Filter + @"
                       GROUP BY scn, contStatus) a2 ON a.scn = a2.scn LEFT OUTER JOIN
                  (SELECT     scn, contStatus, COUNT(*) AS mt45
                       FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.transhipment, i.contagent from exportItem i 
inner join (select w.scn, w.containerno, w.size from wic w 
left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno
where wh.craneno = 'SC'
group by w.scn, w.containerno, w.size ) a 
on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl
                       WHERE      (contStatus = 'MT') AND ([size] = 45) AND transhipment = 1 and scn ='" + scn + @"'
and contagent = '" + contAgent + @"'" + Filter + @"
                       GROUP BY scn, contStatus) a3 ON a.scn = a3.scn LEFT OUTER JOIN
                  (SELECT     scn, contStatus, COUNT(*) AS FCL20
                       FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.transhipment, i.contagent from exportItem i 
inner join (select w.scn, w.containerno, w.size from wic w 
left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno
where wh.craneno = 'SC'
group by w.scn, w.containerno, w.size ) a 
on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl
                       WHERE      (contStatus = 'FCL') AND ([size] = 20) AND transhipment = 1 and scn ='" + scn + @"'
and contagent = '" + contAgent + @"'" + Filter + @"
                       GROUP BY scn, contStatus) a4 ON a.scn = a4.scn LEFT OUTER JOIN
                  (SELECT     scn, contStatus, COUNT(*) AS FCL40
                       FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.transhipment, i.contagent from exportItem i 
inner join (select w.scn, w.containerno, w.size from wic w 
left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno
where wh.craneno = 'SC'
group by w.scn, w.containerno, w.size ) a 
on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl
                       WHERE      (contStatus = 'FCL') AND ([size] = 40) AND transhipment = 1 and scn ='" + scn + @"'
and contagent = '" + contAgent + @"'" + Filter + @"
                       GROUP BY scn, contStatus) a5 ON a.scn = a5.scn LEFT OUTER JOIN
                  (SELECT     scn, contStatus, COUNT(*) AS FCL45
                       FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.transhipment, i.contagent from exportItem i 
inner join (select w.scn, w.containerno, w.size from wic w 
left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno
where wh.craneno = 'SC'
group by w.scn, w.containerno, w.size ) a 
on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl
                       WHERE      (contStatus = 'FCL') AND ([size] = 45) AND transhipment = 1 and scn ='" + scn + @"'
and contagent = '" + contAgent + @"'" + Filter + @"
                       GROUP BY scn, contStatus) a6 ON a.scn = a6.scn ";
            
            // Stored under "WICTRANSHIPEXPVESSEL", the same table name
            // OpenWicTranshipExpVesselNoSplit uses.
            State = OpenTable("WICTRANSHIPEXPVESSEL", strSql, ref dsUser);
            return State;
        }

        /// <summary>
        /// The non-'SC' count without a contagent parameter. Every contagent value for the scn is
        /// counted together, and the base row exists whenever exportItem has any row for the scn.
        /// </summary>
        public bool OpenWicTranshipExpNoSplit(string scn, string Filter)
        {

            string strSql;
            bool State;

            // Only scn is escaped here. Filter is inserted raw into all six counts, as in the
            // other methods.
            scn = EscapeSqlLiteral(scn);

            // None of the count subqueries has an scn condition of its own. Each groups every scn
            // in exportItem that passes the status, size, transhipment and Filter tests, and the
            // left join on a.scn then picks the one row for this scn. Filter follows "transhipment
            // = 1 ", so it should start with AND. derivedtbl here has no contagent column, so a
            // Filter that names contagent works in the split methods but not in this one.
            strSql = @"SELECT a.scn, mt20, mt40, mt45, fcl20, fcl40, fcl45 FROM 
                  (SELECT     SCN, COUNT(*) AS DUMMY 
                     FROM exportItem WHERE scn = '" + scn + @"'
             GROUP BY scn) a LEFT OUTER JOIN
                  (SELECT     scn, contStatus, COUNT(*) AS mt20
                       FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.transhipment from exportItem i 
inner join (select w.scn, w.containerno, w.size from wic w 
left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno
where (wh.craneno <> 'SC' or wh.craneno is null) 
group by w.scn, w.containerno, w.size ) a 
on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl
                       WHERE      (contStatus = 'MT') AND ([size] = 20) AND transhipment = 1 " + Filter + @"
                       GROUP BY scn, contStatus) a1 ON a.SCN = a1.scn LEFT OUTER JOIN
                  (SELECT     scn, contStatus, COUNT(*) AS mt40
                       FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.transhipment from exportItem i 
inner join (select w.scn, w.containerno, w.size from wic w 
left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno
where (wh.craneno <> 'SC' or wh.craneno is null) 
group by w.scn, w.containerno, w.size ) a 
on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl
                       WHERE      (contStatus = 'MT') AND ([size] = 40) AND transhipment = 1 " + Filter + @"
                       GROUP BY scn, contStatus) a2 ON a.scn = a2.scn LEFT OUTER JOIN
                  (SELECT     scn, contStatus, COUNT(*) AS mt45
                       FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.transhipment from exportItem i 
inner join (select w.scn, w.containerno, w.size from wic w 
left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno
where (wh.craneno <> 'SC' or wh.craneno is null) 
group by w.scn, w.containerno, w.size ) a 
on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl
                       WHERE      (contStatus = 'MT') AND ([size] = 45) AND transhipment = 1 " + Filter + @"
                       GROUP BY scn, contStatus) a3 ON a.scn = a3.scn LEFT OUTER JOIN
                  (SELECT     scn, contStatus, COUNT(*) AS FCL20
                       FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.transhipment from exportItem i 
inner join (select w.scn, w.containerno, w.size from wic w 
left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno
where (wh.craneno <> 'SC' or wh.craneno is null) 
group by w.scn, w.containerno, w.size ) a 
on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl
                       WHERE      (contStatus = 'FCL') AND ([size] = 20) AND transhipment = 1 " + Filter + @"
                       GROUP BY scn, contStatus) a4 ON a.scn = a4.scn LEFT OUTER JOIN
                  (SELECT     scn, contStatus, COUNT(*) AS FCL40
                       FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.transhipment from exportItem i 
inner join (select w.scn, w.containerno, w.size from wic w 
left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno
where (wh.craneno <> 'SC' or wh.craneno is null) 
group by w.scn, w.containerno, w.size ) a 
on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl
                       WHERE      (contStatus = 'FCL') AND ([size] = 40) AND transhipment = 1 " + Filter + @"
                       GROUP BY scn, contStatus) a5 ON a.scn = a5.scn LEFT OUTER JOIN
                  (SELECT     scn, contStatus, COUNT(*) AS FCL45
                       FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.transhipment from exportItem i 
inner join (select w.scn, w.containerno, w.size from wic w 
left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno
where (wh.craneno <> 'SC' or wh.craneno is null) 
group by w.scn, w.containerno, w.size ) a 
on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl
                       WHERE      (contStatus = 'FCL') AND ([size] = 45) AND transhipment = 1 " + Filter + @"
                       GROUP BY scn, contStatus) a6 ON a.scn = a6.scn ";

            // Shares the table name "WICTRANSHIPEXP" with OpenWicTranshipExp. The six result
            // columns are the same, so code reading the table works with either method, but it
            // cannot tell from the data whether the counts were limited to one contagent.
            State = OpenTable("WICTRANSHIPEXP", strSql, ref dsUser);
            return State;
        }


        /// <summary>
        /// The 'SC' crane count without a contagent parameter, counting all contagent values for
        /// the scn together. Wic rows with no wicdishdr header drop out, as in
        /// OpenWicTranshipExpVessel.
        /// </summary>
        public bool OpenWicTranshipExpVesselNoSplit(string scn, string Filter)
        {

            string strSql;
            bool State;

            // Only scn is escaped. Filter reaches the SQL unchanged and is repeated in each of the
            // six counts.
            scn = EscapeSqlLiteral(scn);

            // As in OpenWicTranshipExpNoSplit, the counts group every scn, and the join on a.scn
            // selects this one. Unlike OpenWicTranshipExpVessel, the base row ignores contagent,
            // so it exists whenever exportItem has any row for the scn. When none of the
            // containers sits under an 'SC' header, all six columns are NULL.
            strSql = @"SELECT a.scn, mt20, mt40, mt45, fcl20, fcl40, fcl45 FROM 
                  (SELECT     SCN, COUNT(*) AS DUMMY 
                     FROM exportItem WHERE scn = '" + scn + @"'
             GROUP BY scn) a LEFT OUTER JOIN
                  (SELECT     scn, contStatus, COUNT(*) AS mt20
                       FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.transhipment from exportItem i 
inner join (select w.scn, w.containerno, w.size from wic w 
left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno
where wh.craneno = 'SC'
group by w.scn, w.containerno, w.size ) a 
on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl
                       WHERE      (contStatus = 'MT') AND ([size] = 20) AND transhipment = 1 " + Filter + @"
                       GROUP BY scn, contStatus) a1 ON a.SCN = a1.scn LEFT OUTER JOIN
                  (SELECT     scn, contStatus, COUNT(*) AS mt40
                       FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.transhipment from exportItem i 
inner join (select w.scn, w.containerno, w.size from wic w 
left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno
where wh.craneno = 'SC'
group by w.scn, w.containerno, w.size ) a 
on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl
                       WHERE      (contStatus = 'MT') AND ([size] = 40) AND transhipment = 1 " + Filter + @"
                       GROUP BY scn, contStatus) a2 ON a.scn = a2.scn LEFT OUTER JOIN
                  (SELECT     scn, contStatus, COUNT(*) AS mt45
                       FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.transhipment from exportItem i 
inner join (select w.scn, w.containerno, w.size from wic w 
left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno
where wh.craneno = 'SC'
group by w.scn, w.containerno, w.size ) a 
on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl
                       WHERE      (contStatus = 'MT') AND ([size] = 45) AND transhipment = 1 " + Filter + @"
                       GROUP BY scn, contStatus) a3 ON a.scn = a3.scn LEFT OUTER JOIN
                  (SELECT     scn, contStatus, COUNT(*) AS FCL20
                       FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.transhipment from exportItem i 
inner join (select w.scn, w.containerno, w.size from wic w 
left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno
where wh.craneno = 'SC'
group by w.scn, w.containerno, w.size ) a 
on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl
                       WHERE      (contStatus = 'FCL') AND ([size] = 20) AND transhipment = 1 " + Filter + @"
                       GROUP BY scn, contStatus) a4 ON a.scn = a4.scn LEFT OUTER JOIN
                  (SELECT     scn, contStatus, COUNT(*) AS FCL40
                       FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.transhipment from exportItem i 
inner join (select w.scn, w.containerno, w.size from wic w 
left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno
where wh.craneno = 'SC'
group by w.scn, w.containerno, w.size ) a 
on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl
                       WHERE      (contStatus = 'FCL') AND ([size] = 40) AND transhipment = 1 " + Filter + @"
                       GROUP BY scn, contStatus) a5 ON a.scn = a5.scn LEFT OUTER JOIN
                  (SELECT     scn, contStatus, COUNT(*) AS FCL45
                       FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.transhipment from exportItem i 
inner join (select w.scn, w.containerno, w.size from wic w 
left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno
where wh.craneno = 'SC'
group by w.scn, w.containerno, w.size ) a 
on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl
                       WHERE      (contStatus = 'FCL') AND ([size] = 45) AND transhipment = 1 " + Filter + @"
                       GROUP BY scn, contStatus) a6 ON a.scn = a6.scn ";


            // Uses the table name "WICTRANSHIPEXPVESSEL", shared with OpenWicTranshipExpVessel.
            // Code that reads it by name gets the same six columns whichever method filled it.
            State = OpenTable("WICTRANSHIPEXPVESSEL", strSql, ref dsUser);
            return State;
        }
        #endregion

    }
}
