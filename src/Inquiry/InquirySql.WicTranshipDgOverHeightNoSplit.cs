/*
 * Builds count queries for one scn over the import or export item tables and runs each one through
 * OpenTable, passing a fixed table name and the shared dsUser set. Every method starts from a
 * subquery that yields one row for the requested scn. It then left-joins one grouped count per
 * category and wraps each count in isnull, so a category with no matching items reads 0 instead of
 * dropping the row. The transhipment and over-height counts only consider containers that also
 * appear in wic; the Vessel variants keep containers whose wicdishdr header has craneno 'SC', and
 * the others keep the rest. Dangerous-goods counts read the item tables directly. In every method
 * the caller's Filter is spliced into each count subquery as raw SQL text.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using SolvoRio.MSSqlConnect;

namespace SolvoRio.SyriTia.Inquiry
{
    public partial class InquirySql : SqlBaseLib
    {
        /// <summary>
        /// Counts importItem rows with transhipment = 1 for one scn in six buckets: contStatus 'MT'
        /// or 'FCL' crossed with size 20, 40 or 45. Only containers with a wic row whose header is
        /// missing or has a craneno other than 'SC' are counted. The result is one row of scn plus
        /// six counts when importItem holds any row for scn, and no row at all otherwise. Filter
        /// follows the transhipment test directly, so it must be empty or begin with AND. It can
        /// name only derivedtbl columns: scn, containerno, contstatus, size, unloaded and
        /// transhipment.
        /// </summary>
        public bool OpenWicTranshipImpNoSplit(string scn, string Filter)
        {
            string strSql;
            bool CheckOpen;

            // Doubling each apostrophe keeps scn inside its quoted literal; a value such as O'X
            // would otherwise close the literal early, and the statement would not parse. A null
            // scn becomes an empty string, so the anchor then matches only importItem rows whose
            // scn is empty.
            scn = (scn ?? string.Empty).Replace("'", "''");

            // Each count subquery groups every scn that passes its predicates, not just the
            // requested one, and the join on a.scn keeps the matching row. contStatus is fixed in
            // each subquery, so grouping on scn and contStatus still gives one row per scn, and
            // the joins cannot multiply the anchor row. wic is grouped by scn, containerno and
            // size so that a container listed on several wic rows joins importItem once. If those
            // rows carry different sizes, they stay separate and the item is counted once per
            // distinct size. The [size] test reads importItem's size, which derivedtbl takes from
            // i.
            strSql = "SELECT a.scn, isnull(mt20,0) as mt20, isnull(mt40,0) as mt40, isnull(mt45,0) as mt45, " +
                           " isnull(fcl20,0) as fcl20, isnull(fcl40,0) as fcl40, isnull(fcl45,0) as fcl45 " +
                    "FROM (SELECT     SCN, COUNT(*) AS DUMMY " +
                             " FROM importItem " +
                             "WHERE scn = '" + scn + "' " +
                          "GROUP BY scn) a " +
                    "LEFT OUTER JOIN " +
                 " (SELECT     scn, contStatus, COUNT(*) AS mt20 " +
                      "FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.transhipment " +
                              "from importItem i inner join ( " +
                                   "select w.scn, w.containerno, w.size from wic w " +
                                          "left outer join wicdishdr wh on w.scn=wh.scn  and w.refno=wh.refno " +
                                          "where (wh.craneno <> 'SC' or wh.craneno is null) " +
                                  "group by w.scn, w.containerno, w.size " +
                                 ") a on i.scn=a.scn and i.containerno=a.containerno " +
                            ") derivedtbl " +
                     "WHERE      (contStatus = 'MT') AND ([size] = 20) AND transhipment = 1 " + Filter + " " +
                  "GROUP BY scn, contStatus) a1 ON a.SCN = a1.scn " +
                  "LEFT OUTER JOIN " +
                  "(SELECT     scn, contStatus, COUNT(*) AS mt40 " +
                    "FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.transhipment " +
                            "from importItem i inner join ( " +
                                 "select w.scn, w.containerno, w.size from wic w " +
                                        "left outer join wicdishdr wh on w.scn=wh.scn  and w.refno=wh.refno " +
                                        "where (wh.craneno <> 'SC' or wh.craneno is null) " +
                                "group by w.scn, w.containerno, w.size " +
                               ") a on i.scn=a.scn and i.containerno=a.containerno " +
                          ") derivedtbl " +
                   "WHERE      (contStatus = 'MT') AND ([size] = 40) AND transhipment = 1 " + Filter + " " +
                 "GROUP BY scn, contStatus) a2 ON a.scn = a2.scn " +
                 "LEFT OUTER JOIN " +
                 "(SELECT     scn, contStatus, COUNT(*) AS mt45 " +
                    "FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.transhipment " +
                            "from importItem i inner join ( " +
                                 "select w.scn, w.containerno, w.size from wic w " +
                                        "left outer join wicdishdr wh on w.scn=wh.scn  and w.refno=wh.refno " +
                                        "where (wh.craneno <> 'SC' or wh.craneno is null) " +
                                "group by w.scn, w.containerno, w.size " +
                               ") a on i.scn=a.scn and i.containerno=a.containerno " +
                          ") derivedtbl " +
                   "WHERE      (contStatus = 'MT') AND ([size] = 45) AND transhipment = 1 " + Filter + " " +
                 "GROUP BY scn, contStatus) a3 ON a.scn = a3.scn " +
                 "LEFT OUTER JOIN " +
                 "(SELECT     scn, contStatus, COUNT(*) AS FCL20 " +
                   "FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.transhipment " +
                           "from importItem i inner join ( " +
                                "select w.scn, w.containerno, w.size from wic w " +
                                       "left outer join wicdishdr wh on w.scn=wh.scn  and w.refno=wh.refno " +
                                       "where (wh.craneno <> 'SC' or wh.craneno is null) " +
                               "group by w.scn, w.containerno, w.size " +
                              ") a on i.scn=a.scn and i.containerno=a.containerno " +
                         ") derivedtbl " +
                  "WHERE      (contStatus = 'FCL') AND ([size] = 20) AND transhipment = 1 " + Filter + " " +
                "GROUP BY scn, contStatus) a4 ON a.scn = a4.scn " +
                "LEFT OUTER JOIN " +
                "(SELECT     scn, contStatus, COUNT(*) AS FCL40 " +
                  "FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.transhipment " +
                          "from importItem i inner join ( " +
                               "select w.scn, w.containerno, w.size from wic w " +
                                      "left outer join wicdishdr wh on w.scn=wh.scn  and w.refno=wh.refno " +
                                      "where (wh.craneno <> 'SC' or wh.craneno is null) " +
                              "group by w.scn, w.containerno, w.size " +
                             ") a on i.scn=a.scn and i.containerno=a.containerno " +
                        ") derivedtbl " +
                 "WHERE      (contStatus = 'FCL') AND ([size] = 40) AND transhipment = 1 " + Filter + " " +
               "GROUP BY scn, contStatus) a5 ON a.scn = a5.scn " +
               "LEFT OUTER JOIN " +
               "(SELECT     scn, contStatus, COUNT(*) AS FCL45 " +
                 "FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.transhipment " +
                         "from importItem i inner join ( " +
                              "select w.scn, w.containerno, w.size from wic w " +
                                     "left outer join wicdishdr wh on w.scn=wh.scn  and w.refno=wh.refno " +
                                     "where (wh.craneno <> 'SC' or wh.craneno is null) " +
                             "group by w.scn, w.containerno, w.size " +
                            ") a on i.scn=a.scn and i.containerno=a.containerno " +
                       ") derivedtbl " +
                "WHERE      (contStatus = 'FCL') AND ([size] = 45) AND transhipment = 1 " + Filter + " " +
              "GROUP BY scn, contStatus) a6 ON a.scn = a6.scn ";

            // dsUser is passed by ref, so OpenTable may replace the instance the class holds. The
            // bool it returns under the name WICTRANSHIPIMP becomes this method's result without
            // further checks.
            CheckOpen = OpenTable("WICTRANSHIPIMP", strSql, ref dsUser);

            return CheckOpen;
        }

        /// <summary>
        /// Produces the same six transhipment buckets as OpenWicTranshipImpNoSplit, but only for
        /// containers with a wic row whose wicdishdr header has craneno exactly 'SC'. The equality
        /// test is false for a NULL craneno, so wic rows with no header are left out here even
        /// though the join is an outer join; they count only in the non-Vessel method. A container
        /// that has wic rows of both kinds passes both inner filters and is counted by both
        /// methods. Filter has the same rules as in the non-Vessel method.
        /// </summary>
        public bool OpenWicTranshipImpVesselNoSplit(string scn, string Filter)
        {
            string strSql;
            bool CheckOpen;

            // Only scn is escaped. Filter is inserted exactly as written, so any string literal
            // inside it must already have its apostrophes doubled.
            scn = (scn ?? string.Empty).Replace("'", "''");

            // Trace for container C1 with importItem contStatus 'MT', size 20, transhipment 1: one
            // wic row for C1 has a header with craneno 'SC', and a second has no header. The first
            // row passes here, so C1 adds 1 to mt20 in this result. The second row passes the
            // craneno test of OpenWicTranshipImpNoSplit, so C1 adds 1 to mt20 there as well. The
            // outer SELECT still reports a zero for every bucket that no container reaches.
            strSql = "SELECT a.scn, isnull(mt20,0) as mt20, isnull(mt40,0) as mt40, isnull(mt45,0) as mt45, " +
                           " isnull(fcl20,0) as fcl20, isnull(fcl40,0) as fcl40, isnull(fcl45,0) as fcl45 " +
                    "FROM (SELECT     SCN, COUNT(*) AS DUMMY " +
                            " FROM importItem " +
                             "WHERE scn = '" + scn + "' " +
                          "GROUP BY scn) a " +
                    "LEFT OUTER JOIN " +
                 " (SELECT     scn, contStatus, COUNT(*) AS mt20 " +
                     "FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.transhipment " +
                             "from importItem i inner join ( " +
                                  "select w.scn, w.containerno, w.size from wic w " +
                                         "left outer join wicdishdr wh on w.scn=wh.scn  and w.refno=wh.refno " +
                                         "where wh.craneno = 'SC' " +
                                 "group by w.scn, w.containerno, w.size " +
                                ") a on i.scn=a.scn and i.containerno=a.containerno " +
                           ") derivedtbl " +
                    "WHERE      (contStatus = 'MT') AND ([size] = 20) AND transhipment = 1 " + Filter + " " +
                 "GROUP BY scn, contStatus) a1 ON a.SCN = a1.scn " +
                 "LEFT OUTER JOIN " +
                 "(SELECT     scn, contStatus, COUNT(*) AS mt40 " +
                   "FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.transhipment " +
                           "from importItem i inner join ( " +
                                "select w.scn, w.containerno, w.size from wic w " +
                                       "left outer join wicdishdr wh on w.scn=wh.scn  and w.refno=wh.refno " +
                                       "where wh.craneno = 'SC' " +
                               "group by w.scn, w.containerno, w.size " +
                              ") a on i.scn=a.scn and i.containerno=a.containerno " +
                         ") derivedtbl " +
                  "WHERE      (contStatus = 'MT') AND ([size] = 40) AND transhipment = 1 " + Filter + " " +
                "GROUP BY scn, contStatus) a2 ON a.scn = a2.scn " +
                "LEFT OUTER JOIN " +
                "(SELECT     scn, contStatus, COUNT(*) AS mt45 " +
                  "FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.transhipment " +
                          "from importItem i inner join ( " +
                               "select w.scn, w.containerno, w.size from wic w " +
                                      "left outer join wicdishdr wh on w.scn=wh.scn  and w.refno=wh.refno " +
                                      "where wh.craneno = 'SC' " +
                              "group by w.scn, w.containerno, w.size " +
                             ") a on i.scn=a.scn and i.containerno=a.containerno " +
                        ") derivedtbl " +
                 "WHERE      (contStatus = 'MT') AND ([size] = 45) AND transhipment = 1 " + Filter + " " +
               "GROUP BY scn, contStatus) a3 ON a.scn = a3.scn " +
               "LEFT OUTER JOIN " +
               "(SELECT     scn, contStatus, COUNT(*) AS FCL20 " +
                 "FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.transhipment " +
                        "from importItem i inner join ( " +
                             "select w.scn, w.containerno, w.size from wic w " +
                                    "left outer join wicdishdr wh on w.scn=wh.scn  and w.refno=wh.refno " +
                                    "where wh.craneno = 'SC' " +
                            "group by w.scn, w.containerno, w.size " +
                           ") a on i.scn=a.scn and i.containerno=a.containerno " +
                       ") derivedtbl " +
                "WHERE      (contStatus = 'FCL') AND ([size] = 20) AND transhipment = 1 " + Filter + " " +
              "GROUP BY scn, contStatus) a4 ON a.scn = a4.scn " +
              "LEFT OUTER JOIN " +
              "(SELECT     scn, contStatus, COUNT(*) AS FCL40 " +
                "FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.transhipment " +
                        "from importItem i inner join ( " +
                             "select w.scn, w.containerno, w.size from wic w " +
                                    "left outer join wicdishdr wh on w.scn=wh.scn  and w.refno=wh.refno " +
                                    "where wh.craneno = 'SC' " +
                           "group by w.scn, w.containerno, w.size " +
                          ") a on i.scn=a.scn and i.containerno=a.containerno " +
                     ") derivedtbl " +
               "WHERE      (contStatus = 'FCL') AND ([size] = 40) AND transhipment = 1 " + Filter + " " +
             "GROUP BY scn, contStatus) a5 ON a.scn = a5.scn " +
             "LEFT OUTER JOIN " +
             "(SELECT     scn, contStatus, COUNT(*) AS FCL45 " +
               "FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.transhipment " +
                       "from importItem i inner join ( " +
                            "select w.scn, w.containerno, w.size from wic w " +
                                   "left outer join wicdishdr wh on w.scn=wh.scn  and w.refno=wh.refno " +
                                   "where wh.craneno = 'SC' " +
                          "group by w.scn, w.containerno, w.size " +
                         ") a on i.scn=a.scn and i.containerno=a.containerno " +
                    ") derivedtbl " +
              "WHERE      (contStatus = 'FCL') AND ([size] = 45) AND transhipment = 1 " + Filter + " " +
            "GROUP BY scn, contStatus) a6 ON a.scn = a6.scn ";


            // The result is stored under WICTRANSHIPIMPVESSEL, a different name from the
            // non-Vessel method's table. The return value is OpenTable's.
            CheckOpen = OpenTable("WICTRANSHIPIMPVESSEL", strSql, ref dsUser);

            return CheckOpen;
        }

        /// <summary>
        /// Counts importItem rows for one scn in nine buckets: dgclass '1', '2' or '3' crossed with
        /// size 20, 40 or 45. No wic, wicdishdr, contStatus or transhipment test applies, so every
        /// item row for the scn is eligible. Filter sits between the size test and the dgclass
        /// test. Because AND binds tighter than OR, a Filter with an OR outside brackets would
        /// regroup the whole condition. Any importItem column may be named in Filter, since these
        /// subqueries read importItem directly.
        /// </summary>
        public bool OpenWicDGClassImpNoSplit(string scn, string Filter)
        {
            string strSql;
            bool CheckOpen;

            // Null becomes an empty string, and apostrophes are doubled so the value stays one
            // literal in the anchor's WHERE clause.
            scn = (scn ?? string.Empty).Replace("'", "''");

            // dgclass is compared as a quoted string. Rows with any other class, with NULL
            // dgclass, or with a size other than 20, 40 or 45 fall into no bucket. Each subquery
            // groups on scn alone, so it returns at most one row per scn. Example: importItem rows
            // for the scn with size and dgclass (20,'1'), (20,'1') and (40,'3') give dg1_20 = 2
            // and dg3_40 = 1; the other seven columns read 0 through isnull.
            strSql = "SELECT     a.scn, isnull(dg1_20,0) as dg1_20, isnull(dg1_40,0) as dg1_40, isnull(dg1_45,0) as dg1_45, " +
                           " isnull(dg2_20,0) as dg2_20, isnull(dg2_40,0) as dg2_40, isnull(dg2_45,0) as dg2_45, " +
                           " isnull(dg3_20,0) as dg3_20, isnull(dg3_40,0) as dg3_40, isnull(dg3_45,0) as dg3_45 " +
                    "FROM (SELECT     SCN, COUNT(*) AS DUMMY " +
                            " FROM          importItem " +
                            " WHERE      scn ='" + scn + "' " +
                            " GROUP BY scn) a " +
                    "LEFT OUTER JOIN     (SELECT     scn, COUNT(*) AS dg1_20 " +
                             "FROM          importItem " +
                             "WHERE      ([size] = 20) " + Filter +
                             " and (dgclass = '1') " +
                      "GROUP BY scn) a1 ON a.SCN = a1.scn " +
                      "LEFT OUTER JOIN     (SELECT     scn, COUNT(*) AS dg1_40 " +
                        "FROM          importItem " +
                        "WHERE      ([size] = 40) " + Filter +
                        " and (dgclass = '1') " +
                 "GROUP BY scn) a2 ON a.scn = a2.scn " +
                 "LEFT OUTER JOIN     (SELECT     scn, COUNT(*) AS dg1_45 " +
                   "FROM          importItem " +
                   "WHERE      ([size] = 45) " + Filter +
                   " and (dgclass = '1') " +
                "GROUP BY scn) a3 ON a.scn = a3.scn " +
                "LEFT OUTER JOIN     (SELECT     scn, COUNT(*) AS dg2_20 " +
                  "FROM          importItem " +
                  "WHERE      ([size] = 20) " + Filter +
                  " and (dgclass = '2') " +
               "GROUP BY scn) a4 ON a.scn = a4.scn " +
               "LEFT OUTER JOIN     (SELECT     scn, COUNT(*) AS dg2_40 " +
                 "FROM          importItem " +
                 "WHERE      ([size] = 40) " + Filter +
                 " and (dgclass = '2') " +
              "GROUP BY scn) a5 ON a.scn = a5.scn " +
              "LEFT OUTER JOIN     (SELECT     scn, COUNT(*) AS dg2_45 " +
                "FROM          importItem " +
                "WHERE      ([size] = 45) " + Filter +
                " and (dgclass = '2') " +
             "GROUP BY scn) a6 ON a.scn = a6.scn " +
             "LEFT OUTER JOIN     (SELECT     scn, COUNT(*) AS dg3_20 " +
               "FROM          importItem " +
               "WHERE      ([size] = 20) " + Filter +
               " and (dgclass = '3') " +
            "GROUP BY scn) a7 ON a.scn = a7.scn " +
            "LEFT OUTER JOIN     (SELECT     scn, COUNT(*) AS dg3_40 " +
              "FROM          importItem " +
              "WHERE      ([size] = 40) " + Filter +
              " and (dgclass = '3') " +
           "GROUP BY scn) a8 ON a.scn = a8.scn " +
           "LEFT OUTER JOIN     (SELECT     scn, COUNT(*) AS dg3_45 " +
             "FROM          importItem " +
             "WHERE      ([size] = 45) " + Filter +
             " and (dgclass = '3') " +
          "GROUP BY scn) a9 ON a.scn = a9.scn ";

            // Runs the nine-column query under the table name WICDGCLASSIMP and returns
            // OpenTable's result.
            CheckOpen = OpenTable("WICDGCLASSIMP", strSql, ref dsUser);

            return CheckOpen;
        }

        /// <summary>
        /// Mirrors OpenWicDGClassImpNoSplit, with exportItem in both the anchor and every count
        /// subquery. An scn that has rows only in importItem therefore yields no row here. Filter
        /// must name exportItem columns and follows the same placement and precedence rules as in
        /// the import method.
        /// </summary>
        public bool OpenWicDGClassExpNoSplit(string scn, string Filter)
        {
            string strSql;
            bool CheckOpen;

            // The same null-to-empty and apostrophe-doubling step as the import methods. The
            // result feeds only the anchor's literal, because the count subqueries rely on the
            // join to select the scn.
            scn = (scn ?? string.Empty).Replace("'", "''");

            // Bucket layout and worked counts match the import dangerous-goods query; only the
            // source table differs. The anchor's COUNT(*) is never selected and serves only to
            // make GROUP BY collapse the scn's rows into one.
            strSql = "SELECT     a.scn, isnull(dg1_20,0) as dg1_20, isnull(dg1_40,0) as dg1_40, isnull(dg1_45,0) as dg1_45, " +
                           " isnull(dg2_20,0) as dg2_20, isnull(dg2_40,0) as dg2_40, isnull(dg2_45,0) as dg2_45, " +
                           " isnull(dg3_20,0) as dg3_20, isnull(dg3_40,0) as dg3_40, isnull(dg3_45,0) as dg3_45 " +
                    "FROM (SELECT     SCN, COUNT(*) AS DUMMY " +
                            " FROM          exportItem " +
                            " WHERE      scn ='" + scn + "' " +
                            " GROUP BY scn) a " +
                    "LEFT OUTER JOIN     (SELECT     scn, COUNT(*) AS dg1_20 " +
                             "FROM          exportItem " +
                             "WHERE      ([size] = 20) " + Filter +
                             " and (dgclass = '1') " +
                      "GROUP BY scn) a1 ON a.SCN = a1.scn " +
                      "LEFT OUTER JOIN     (SELECT     scn, COUNT(*) AS dg1_40 " +
                        "FROM          exportItem " +
                        "WHERE      ([size] = 40) " + Filter +
                        " and (dgclass = '1') " +
                 "GROUP BY scn) a2 ON a.scn = a2.scn " +
                 "LEFT OUTER JOIN     (SELECT     scn, COUNT(*) AS dg1_45 " +
                   "FROM          exportItem " +
                   "WHERE      ([size] = 45) " + Filter +
                   " and (dgclass = '1') " +
                "GROUP BY scn) a3 ON a.scn = a3.scn " +
                "LEFT OUTER JOIN     (SELECT     scn, COUNT(*) AS dg2_20 " +
                  "FROM          exportItem " +
                  "WHERE      ([size] = 20) " + Filter +
                  " and (dgclass = '2') " +
               "GROUP BY scn) a4 ON a.scn = a4.scn " +
               "LEFT OUTER JOIN     (SELECT     scn, COUNT(*) AS dg2_40 " +
                 "FROM          exportItem " +
                 "WHERE      ([size] = 40) " + Filter +
                 " and (dgclass = '2') " +
              "GROUP BY scn) a5 ON a.scn = a5.scn " +
              "LEFT OUTER JOIN     (SELECT     scn, COUNT(*) AS dg2_45 " +
                "FROM          exportItem " +
                "WHERE      ([size] = 45) " + Filter +
                " and (dgclass = '2') " +
             "GROUP BY scn) a6 ON a.scn = a6.scn " +
             "LEFT OUTER JOIN     (SELECT     scn, COUNT(*) AS dg3_20 " +
               "FROM          exportItem " +
               "WHERE      ([size] = 20) " + Filter +
               " and (dgclass = '3') " +
            "GROUP BY scn) a7 ON a.scn = a7.scn " +
            "LEFT OUTER JOIN     (SELECT     scn, COUNT(*) AS dg3_40 " +
              "FROM          exportItem " +
              "WHERE      ([size] = 40) " + Filter +
              " and (dgclass = '3') " +
           "GROUP BY scn) a8 ON a.scn = a8.scn " +
           "LEFT OUTER JOIN     (SELECT     scn, COUNT(*) AS dg3_45 " +
             "FROM          exportItem " +
             "WHERE      ([size] = 45) " + Filter +
             " and (dgclass = '3') " +
          "GROUP BY scn) a9 ON a.scn = a9.scn ";


            // Runs the query under WICDGCLASSEXP and returns OpenTable's bool unchanged.
            CheckOpen = OpenTable("WICDGCLASSEXP", strSql, ref dsUser);

            return CheckOpen;
        }

        /// <summary>
        /// Counts importItem rows for one scn by size 20, 40 or 45 whose conttype starts with the
        /// two characters in ssvcoh. Only containers with a wic row whose header is missing or has
        /// a craneno other than 'SC' are counted. There is no contStatus or transhipment test.
        /// derivedtbl here exposes unloaded and conttype but not transhipment, so a Filter naming
        /// transhipment would fail. Filter must be empty or begin with AND, because it follows the
        /// size test.
        /// </summary>
        public bool OpenWicSVCOverHeightImpNoSplit(string scn, string Filter, string ssvcoh)
        {
            string strSql;
            bool CheckOpen;

            scn = (scn ?? string.Empty).Replace("'", "''");
            // ssvcoh is matched against substring(conttype, 1, 2), the first two characters.
            // Example: conttype 'ABCD' matches ssvcoh 'AB'. A value with a non-space character
            // after its second position can never match, and all three counts come out 0.
            // Apostrophes are doubled so the value stays inside its literal.
            ssvcoh = (ssvcoh ?? string.Empty).Replace("'", "''");

            // Each of a1 to a3 uses the same grouped-wic inner join as the transhipment query, so
            // a container on several wic rows of one size counts once. The outer WHERE joins the
            // size test, Filter and the conttype prefix with AND. If Filter itself contains an OR
            // outside brackets, the conttype test binds to its last branch only.
            strSql = "SELECT     a.scn, isnull(svc_20,0) as svc_20, isnull(svc_40,0) as svc_40, isnull(svc_45,0) as svc_45 " +
                    "FROM (SELECT     SCN, COUNT(*) AS DUMMY " +
                            " FROM          importItem " +
                            "WHERE      scn ='" + scn + "' " +
                            " GROUP BY scn) a LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS svc_20 " +
                           "FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.conttype " +
                                    "from importItem i inner join ( " +
                                            "select w.scn, w.containerno, w.size from wic w " +
                                            "left outer join wicdishdr wh on w.scn=wh.scn  and w.refno=wh.refno " +
                                            "where (wh.craneno <> 'SC' or wh.craneno is null) " +
                                            "group by w.scn, w.containerno, w.size " +
                                    ") a on i.scn=a.scn and i.containerno=a.containerno " +
                               ") derivedtbl " +
                       "WHERE      ([size] = 20) " + Filter +
                            " and (substring(conttype, 1, 2) = '" + ssvcoh + "') " +
                     "GROUP BY scn) a1 ON a.SCN = a1.scn LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS svc_40 " +
                           "FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.conttype " +
                                    "from importItem i inner join ( " +
                                            "select w.scn, w.containerno, w.size from wic w " +
                                            "left outer join wicdishdr wh on w.scn=wh.scn  and w.refno=wh.refno " +
                                            "where (wh.craneno <> 'SC' or wh.craneno is null) " +
                                            "group by w.scn, w.containerno, w.size " +
                                    ") a on i.scn=a.scn and i.containerno=a.containerno " +
                               ") derivedtbl " +
                       "WHERE      ([size] = 40) " + Filter +
                            " and (substring(conttype, 1, 2) = '" + ssvcoh + "') " +
                     "GROUP BY scn) a2 ON a.scn = a2.scn LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS svc_45 " +
                           "FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.conttype " +
                                    "from importItem i inner join ( " +
                                            "select w.scn, w.containerno, w.size from wic w " +
                                            "left outer join wicdishdr wh on w.scn=wh.scn  and w.refno=wh.refno " +
                                            "where (wh.craneno <> 'SC' or wh.craneno is null) " +
                                            "group by w.scn, w.containerno, w.size " +
                                    ") a on i.scn=a.scn and i.containerno=a.containerno " +
                               ") derivedtbl " +
                       "WHERE      ([size] = 45) " + Filter +
                            " and (substring(conttype, 1, 2) = '" + ssvcoh + "') " +
                     "GROUP BY scn) a3 ON a.scn = a3.scn ";

            // Runs the three-column query under WICSVCOVERHEIGHTIMP and returns OpenTable's
            // result.
            CheckOpen = OpenTable("WICSVCOVERHEIGHTIMP", strSql, ref dsUser);

            return CheckOpen;
        }

        /// <summary>
        /// Produces the same over-height counts as OpenWicSVCOverHeightImpNoSplit, but only for
        /// containers with a wic row whose wicdishdr header has craneno exactly 'SC'. Containers
        /// whose wic rows have no header never appear here. A container with wic rows of both kinds
        /// is counted by both this method and the non-Vessel one.
        /// </summary>
        public bool OpenWicSVCOverHeightImpVesselNoSplit(string scn, string Filter, string ssvcoh)
        {
            string strSql;
            bool CheckOpen;

            // scn feeds only the anchor's literal. Null becomes an empty string, which matches
            // only rows with an empty scn.
            scn = (scn ?? string.Empty).Replace("'", "''");
            // The escaped ssvcoh is repeated in all three count subqueries, so the three sizes are
            // always tested against the same prefix.
            ssvcoh = (ssvcoh ?? string.Empty).Replace("'", "''");

            // Only the craneno test inside the grouped wic subquery differs from the non-Vessel
            // import query. The outer size, Filter and conttype tests are the same, so the two
            // results can be compared bucket by bucket.
            strSql = "SELECT     a.scn, isnull(svc_20,0) as svc_20, isnull(svc_40,0) as svc_40, isnull(svc_45,0) as svc_45 " +
                    "FROM (SELECT     SCN, COUNT(*) AS DUMMY " +
                            " FROM          importItem " +
                            "WHERE      scn ='" + scn + "' " +
                            " GROUP BY scn) a LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS svc_20 " +
                           "FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.conttype " +
                                    "from importItem i inner join ( " +
                                            "select w.scn, w.containerno, w.size from wic w " +
                                            "left outer join wicdishdr wh on w.scn=wh.scn  and w.refno=wh.refno " +
                                            "where wh.craneno = 'SC' " +
                                            "group by w.scn, w.containerno, w.size " +
                                    ") a on i.scn=a.scn and i.containerno=a.containerno " +
                               ") derivedtbl " +
                       "WHERE      ([size] = 20) " + Filter +
                            " and (substring(conttype, 1, 2) = '" + ssvcoh + "') " +
                     "GROUP BY scn) a1 ON a.SCN = a1.scn LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS svc_40 " +
                           "FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.conttype " +
                                    "from importItem i inner join ( " +
                                            "select w.scn, w.containerno, w.size from wic w " +
                                            "left outer join wicdishdr wh on w.scn=wh.scn  and w.refno=wh.refno " +
                                            "where wh.craneno = 'SC' " +
                                            "group by w.scn, w.containerno, w.size " +
                                    ") a on i.scn=a.scn and i.containerno=a.containerno " +
                               ") derivedtbl " +
                       "WHERE      ([size] = 40) " + Filter +
                            " and (substring(conttype, 1, 2) = '" + ssvcoh + "') " +
                     "GROUP BY scn) a2 ON a.scn = a2.scn LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS svc_45 " +
                           "FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.conttype " +
                                    "from importItem i inner join ( " +
                                            "select w.scn, w.containerno, w.size from wic w " +
                                            "left outer join wicdishdr wh on w.scn=wh.scn  and w.refno=wh.refno " +
                                            "where wh.craneno = 'SC' " +
                                            "group by w.scn, w.containerno, w.size " +
                                    ") a on i.scn=a.scn and i.containerno=a.containerno " +
                               ") derivedtbl " +
                       "WHERE      ([size] = 45) " + Filter +
                            " and (substring(conttype, 1, 2) = '" + ssvcoh + "') " +
                     "GROUP BY scn) a3 ON a.scn = a3.scn ";

            // Runs the query under WICSVCOVERHEIGHTIMPVESSEL and returns OpenTable's bool.
            CheckOpen = OpenTable("WICSVCOVERHEIGHTIMPVESSEL", strSql, ref dsUser);

            return CheckOpen;
        }

        /// <summary>
        /// Counts over-height exportItem rows by size for one scn, keeping containers with a wic
        /// row whose header is missing or has a craneno other than 'SC'. Both the anchor and
        /// derivedtbl read exportItem, so an scn with no export rows returns no row. derivedtbl
        /// exposes loaded in place of unloaded. A Filter written for the import variant that names
        /// unloaded would therefore fail here, while one naming loaded works only here.
        /// </summary>
        public bool OpenWicSVCOverHeightExpNoSplit(string scn, string Filter, string ssvcoh)
        {
            string strSql;
            bool CheckOpen;

            // A null scn becomes an empty string, and apostrophes are doubled before the value
            // goes into the anchor's WHERE clause.
            scn = (scn ?? string.Empty).Replace("'", "''");
            // The prefix rule is the same as for import: only the first two characters of conttype
            // are compared with ssvcoh.
            ssvcoh = (ssvcoh ?? string.Empty).Replace("'", "''");

            // wic rows are matched to exportItem on scn and containerno. A container listed in wic
            // under a different scn is not counted. An exportItem row with no wic entry is dropped
            // by the inner join.
            strSql = "SELECT     a.scn, isnull(svc_20,0) as svc_20, isnull(svc_40,0) as svc_40, isnull(svc_45,0) as svc_45 " +
                    "FROM (SELECT     SCN, COUNT(*) AS DUMMY " +
                            " FROM          exportItem " +
                            "WHERE      scn ='" + scn + "' " +
                            " GROUP BY scn) a LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS svc_20 " +
                           "FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.conttype " +
                                    "from exportItem i inner join ( " +
                                            "select w.scn, w.containerno, w.size from wic w " +
                                            "left outer join wicdishdr wh on w.scn=wh.scn  and w.refno=wh.refno " +
                                            "where (wh.craneno <> 'SC' or wh.craneno is null) " +
                                            "group by w.scn, w.containerno, w.size " +
                                    ") a on i.scn=a.scn and i.containerno=a.containerno " +
                               ") derivedtbl " +
                       "WHERE      ([size] = 20) " + Filter +
                            " and (substring(conttype, 1, 2) = '" + ssvcoh + "') " +
                     "GROUP BY scn) a1 ON a.SCN = a1.scn LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS svc_40 " +
                           "FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.conttype " +
                                    "from exportItem i inner join ( " +
                                            "select w.scn, w.containerno, w.size from wic w " +
                                            "left outer join wicdishdr wh on w.scn=wh.scn  and w.refno=wh.refno " +
                                            "where (wh.craneno <> 'SC' or wh.craneno is null) " +
                                            "group by w.scn, w.containerno, w.size " +
                                    ") a on i.scn=a.scn and i.containerno=a.containerno " +
                               ") derivedtbl " +
                       "WHERE      ([size] = 40) " + Filter +
                            " and (substring(conttype, 1, 2) = '" + ssvcoh + "') " +
                     "GROUP BY scn) a2 ON a.scn = a2.scn LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS svc_45 " +
                           "FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.conttype " +
                                    "from exportItem i inner join ( " +
                                            "select w.scn, w.containerno, w.size from wic w " +
                                            "left outer join wicdishdr wh on w.scn=wh.scn  and w.refno=wh.refno " +
                                            "where (wh.craneno <> 'SC' or wh.craneno is null) " +
                                            "group by w.scn, w.containerno, w.size " +
                                    ") a on i.scn=a.scn and i.containerno=a.containerno " +
                               ") derivedtbl " +
                       "WHERE      ([size] = 45) " + Filter +
                            " and (substring(conttype, 1, 2) = '" + ssvcoh + "') " +
                     "GROUP BY scn) a3 ON a.scn = a3.scn ";

            // Runs the query under WICSVCOVERHEIGHTEXP and returns OpenTable's result unchanged.
            CheckOpen = OpenTable("WICSVCOVERHEIGHTEXP", strSql, ref dsUser);

            return CheckOpen;
        }

        /// <summary>
        /// Export counterpart of the Vessel over-height query. It counts exportItem rows by size
        /// whose conttype starts with ssvcoh, and only for containers with a wic row whose header
        /// has craneno exactly 'SC'. Filter may use the derivedtbl columns scn, containerno,
        /// contstatus, size, loaded and conttype, and must be empty or begin with AND.
        /// </summary>
        public bool OpenWicSVCOverHeightExpVesselNoSplit(string scn, string Filter, string ssvcoh)
        {
            string strSql;
            bool CheckOpen;

            // scn is escaped and reduced to an empty string when null, as in the other methods.
            scn = (scn ?? string.Empty).Replace("'", "''");
            // Apostrophes in ssvcoh are doubled so the prefix literal stays intact in all three
            // subqueries.
            ssvcoh = (ssvcoh ?? string.Empty).Replace("'", "''");

            // Example: exportItem container E1 of size 45 with conttype starting with ssvcoh, and
            // a single wic row whose header has craneno 'SC'. E1 adds 1 to svc_45 here and nothing
            // in OpenWicSVCOverHeightExpNoSplit. If its only wic row had no header, the reverse
            // would hold.
            strSql = "SELECT     a.scn, isnull(svc_20,0) as svc_20, isnull(svc_40,0) as svc_40, isnull(svc_45,0) as svc_45 " +
                    "FROM (SELECT     SCN, COUNT(*) AS DUMMY " +
                            " FROM          exportItem " +
                            "WHERE      scn ='" + scn + "' " +
                            " GROUP BY scn) a LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS svc_20 " +
                           "FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.conttype " +
                                    "from exportItem i inner join ( " +
                                            "select w.scn, w.containerno, w.size from wic w " +
                                            "left outer join wicdishdr wh on w.scn=wh.scn  and w.refno=wh.refno " +
                                            "where wh.craneno = 'SC' " +
                                            "group by w.scn, w.containerno, w.size " +
                                    ") a on i.scn=a.scn and i.containerno=a.containerno " +
                               ") derivedtbl " +
                       "WHERE      ([size] = 20) " + Filter +
                            " and (substring(conttype, 1, 2) = '" + ssvcoh + "') " +
                     "GROUP BY scn) a1 ON a.SCN = a1.scn LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS svc_40 " +
                           "FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.conttype " +
                                    "from exportItem i inner join ( " +
                                            "select w.scn, w.containerno, w.size from wic w " +
                                            "left outer join wicdishdr wh on w.scn=wh.scn  and w.refno=wh.refno " +
                                            "where wh.craneno = 'SC' " +
                                            "group by w.scn, w.containerno, w.size " +
                                    ") a on i.scn=a.scn and i.containerno=a.containerno " +
                               ") derivedtbl " +
                       "WHERE      ([size] = 40) " + Filter +
                            " and (substring(conttype, 1, 2) = '" + ssvcoh + "') " +
                     "GROUP BY scn) a2 ON a.scn = a2.scn LEFT OUTER JOIN " +
                        "(SELECT     scn, COUNT(*) AS svc_45 " +
                           "FROM (select i.scn, i.containerno, i.contstatus, i.size, i.loaded, i.conttype " +
                                    "from exportItem i inner join ( " +
                                            "select w.scn, w.containerno, w.size from wic w " +
                                            "left outer join wicdishdr wh on w.scn=wh.scn  and w.refno=wh.refno " +
                                            "where wh.craneno = 'SC' " +
                                            "group by w.scn, w.containerno, w.size " +
                                    ") a on i.scn=a.scn and i.containerno=a.containerno " +
                               ") derivedtbl " +
                       "WHERE      ([size] = 45) " + Filter +
                            " and (substring(conttype, 1, 2) = '" + ssvcoh + "') " +
                     "GROUP BY scn) a3 ON a.scn = a3.scn ";

            // Runs the query under WICSVCOVERHEIGHTEXPVESSEL and returns OpenTable's result as the
            // method's result.
            CheckOpen = OpenTable("WICSVCOVERHEIGHTEXPVESSEL", strSql, ref dsUser);

            return CheckOpen;
        }


    }
}
