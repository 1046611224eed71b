/*
 * Builds and runs aggregate SQL queries that count one scn's import containers by status (MT, FCL,
 * LCL) and size (20, 40, 45), returning at most one summary row. Each method escapes its key
 * arguments, embeds them and a caller-supplied Filter fragment into a single SELECT, and passes it
 * to OpenTable together with the shared dsUser data set and a method-specific table name. Two
 * methods count ordinary discharges that are neither restows nor transhipments. The other two
 * count transhipment containers for one container agent, MT and FCL only. Each pair splits wic
 * records by their discharge header's craneno: the plain variant takes headers other than 'SC' or
 * no header at all, and the Vessel variant takes only 'SC'.
 */
using System;
using SolvoRio.MSSqlConnect;

namespace SolvoRio.SyriTia.Inquiry 
{
  public partial class InquirySql: SqlBaseLib
  {

		/// <summary>
		/// Counts one scn's ordinary discharged containers whose wic records have no header or a
		/// header with craneno other than 'SC'. Base row a groups importItem by the requested scn,
		/// so the result has one row when that scn has import items and none otherwise. Each of the
		/// nine counts, mt20 through lcl45, comes from a LEFT OUTER JOIN. A missing combination
		/// joins as NULL, and isnull turns it into 0. Example: three MT 20-foot containers and no
		/// MT 45-foot ones give mt20 = 3 and mt45 = 0.
		/// </summary>
		public bool OpenWicDischargeNoSplit(string scn,string Filter)
		{
			// The escaped scn appears only in base row a. The count subqueries group every scn and
			// are narrowed to this one only by the join on scn.
			scn = EscapeSqlLiteral(scn);
			// Inside each count subquery, derivedtbl inner-joins importitem to wic rows on scn and
			// containerno. It keeps wic rows whose header craneno differs from 'SC', or which have
			// no header, so the left join leaves craneno NULL. Grouping wic by scn, containerno
			// and size first collapses repeated wic rows of that kind, so they do not multiply the
			// count. Status and size come from importitem, not wic. Restow and transhipment treat
			// NULL like 0. Filter follows the size test in all nine subqueries, so a non-empty
			// value must begin with its own AND.
			string strSql = "SELECT     a.scn, isnull(mt20,0) as mt20, isnull(mt40,0) as mt40, isnull(mt45,0) as mt45, isnull(fcl20,0) as fcl20, isnull(fcl40,0) as fcl40, isnull(fcl45,0) as fcl45, isnull(lcl20,0) as lcl20, isnull(lcl40,0) as lcl40, isnull(lcl45,0) as lcl45 "+
				"FROM (SELECT     SCN, COUNT(*) AS DUMMY "+
				"FROM          importItem "+
				"WHERE      scn ='"+scn+"'  "+
				"GROUP BY scn) a LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS mt20 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.restow, i.transhipment from importitem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where (wh.craneno <> 'SC' or wh.craneno is null) group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'MT') AND ([size] = 20) "+Filter+" and (restow = 0 or restow is null)  "+
				"and (transhipment = 0 or transhipment is null) GROUP BY scn, contStatus) a1 ON a.SCN = a1.scn "+
				"LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS mt40 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.restow, i.transhipment from importitem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where (wh.craneno <> 'SC' or wh.craneno is null) group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'MT') AND ([size] = 40) "+Filter+" and (restow = 0 or restow is null)  "+
				"and (transhipment = 0 or transhipment is null) GROUP BY scn, contStatus) a2 ON a.scn = a2.scn "+
				"LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS mt45 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.restow, i.transhipment from importitem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where (wh.craneno <> 'SC' or wh.craneno is null) group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'MT') AND ([size] = 45) "+Filter+" and (restow = 0 or restow is null)  "+
				"and (transhipment = 0 or transhipment is null) GROUP BY scn, contStatus) a3 ON a.scn = a3.scn "+
				"LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS FCL20 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.restow, i.transhipment from importitem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where (wh.craneno <> 'SC' or wh.craneno is null) group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'FCL') AND ([size] = 20) "+Filter+" and (restow = 0 or restow is null)  "+
				"and (transhipment = 0 or transhipment is null) GROUP BY scn, contStatus) a4 ON a.scn = a4.scn "+
				"LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS FCL40 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.restow, i.transhipment from importitem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where (wh.craneno <> 'SC' or wh.craneno is null) group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'FCL') AND ([size] = 40) "+Filter+" and (restow = 0 or restow is null)  "+
				"and (transhipment = 0 or transhipment is null) GROUP BY scn, contStatus) a5 ON a.scn = a5.scn "+
				"LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS FCL45 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.restow, i.transhipment from importitem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where (wh.craneno <> 'SC' or wh.craneno is null) group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'FCL') AND ([size] = 45) "+Filter+" and (restow = 0 or restow is null)  "+
				"and (transhipment = 0 or transhipment is null) GROUP BY scn, contStatus) a6 ON a.scn = a6.scn "+
				"LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS LCL20 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.restow, i.transhipment from importitem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where (wh.craneno <> 'SC' or wh.craneno is null) group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'LCL') AND ([size] = 20) "+Filter+" and (restow = 0 or restow is null)  "+
				"and (transhipment = 0 or transhipment is null) GROUP BY scn, contStatus) a7 ON a.scn = a7.scn "+
				"LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS LCL40 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.restow, i.transhipment from importitem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where (wh.craneno <> 'SC' or wh.craneno is null) group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'LCL') AND ([size] = 40) "+Filter+" and (restow = 0 or restow is null)  "+
				"and (transhipment = 0 or transhipment is null) GROUP BY scn, contStatus) a8 ON a.scn = a8.scn "+
				"LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS LCL45 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.restow, i.transhipment from importitem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where (wh.craneno <> 'SC' or wh.craneno is null) group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'LCL') AND ([size] = 45) "+Filter+" and (restow = 0 or restow is null)  "+
				"and (transhipment = 0 or transhipment is null) GROUP BY scn, contStatus) a9 ON a.scn = a9.scn ";

			// OpenTable receives the SQL, the table name WICLOADING and the shared dsUser data set
			// by reference. Callers that read the summary row must use this same name.
			bool blnSuccess = OpenTable("WICLOADING",strSql,ref dsUser);
			// The method adds no handling of its own and returns the flag from OpenTable as it is.
			return blnSuccess;		
		}

		/// <summary>
		/// Counts the same nine status and size combinations as OpenWicDischargeNoSplit, but only
		/// for containers whose wic records belong to a discharge header with craneno equal to
		/// 'SC'. A wic row without a header gets NULL from the left join, and NULL = 'SC' is not
		/// true. Such rows therefore drop out here, while the other method keeps them. A container
		/// can appear in both results if its wic records fall under both kinds of header. The
		/// Filter, restow and transhipment rules are the same.
		/// </summary>
		public bool OpenWicDischargeVesselNoSplit(string scn,string Filter)
		{
			// Only the base row uses the escaped scn. The result is still empty when the scn has
			// no importItem rows.
			scn = EscapeSqlLiteral(scn);
			// Apart from the craneno test inside each derivedtbl, this text matches the one in
			// OpenWicDischargeNoSplit, including the column aliases and the join aliases a1 to a9.
			// A status, size or flag rule changed in one query must be repeated in all nine
			// subqueries of both queries for the two results to stay comparable.
			string strSql = "SELECT     a.scn, isnull(mt20,0) as mt20, isnull(mt40,0) as mt40, isnull(mt45,0) as mt45, isnull(fcl20,0) as fcl20, isnull(fcl40,0) as fcl40, isnull(fcl45,0) as fcl45, isnull(lcl20,0) as lcl20, isnull(lcl40,0) as lcl40, isnull(lcl45,0) as lcl45 "+
				"FROM (SELECT     SCN, COUNT(*) AS DUMMY "+
				"FROM          importItem "+
				"WHERE      scn ='"+scn+"'  "+
				"GROUP BY scn) a LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS mt20 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.restow, i.transhipment from importitem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'MT') AND ([size] = 20) "+Filter+" and (restow = 0 or restow is null)  "+
				"and (transhipment = 0 or transhipment is null) GROUP BY scn, contStatus) a1 ON a.SCN = a1.scn "+
				"LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS mt40 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.restow, i.transhipment from importitem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'MT') AND ([size] = 40) "+Filter+" and (restow = 0 or restow is null)  "+
				"and (transhipment = 0 or transhipment is null) GROUP BY scn, contStatus) a2 ON a.scn = a2.scn "+
				"LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS mt45 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.restow, i.transhipment from importitem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'MT') AND ([size] = 45) "+Filter+" and (restow = 0 or restow is null)  "+
				"and (transhipment = 0 or transhipment is null) GROUP BY scn, contStatus) a3 ON a.scn = a3.scn "+
				"LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS FCL20 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.restow, i.transhipment from importitem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'FCL') AND ([size] = 20) "+Filter+" and (restow = 0 or restow is null)  "+
				"and (transhipment = 0 or transhipment is null) GROUP BY scn, contStatus) a4 ON a.scn = a4.scn "+
				"LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS FCL40 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.restow, i.transhipment from importitem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'FCL') AND ([size] = 40) "+Filter+" and (restow = 0 or restow is null)  "+
				"and (transhipment = 0 or transhipment is null) GROUP BY scn, contStatus) a5 ON a.scn = a5.scn "+
				"LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS FCL45 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.restow, i.transhipment from importitem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'FCL') AND ([size] = 45) "+Filter+" and (restow = 0 or restow is null)  "+
				"and (transhipment = 0 or transhipment is null) GROUP BY scn, contStatus) a6 ON a.scn = a6.scn "+
				"LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS LCL20 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.restow, i.transhipment from importitem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'LCL') AND ([size] = 20) "+Filter+" and (restow = 0 or restow is null)  "+
				"and (transhipment = 0 or transhipment is null) GROUP BY scn, contStatus) a7 ON a.scn = a7.scn "+
				"LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS LCL40 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.restow, i.transhipment from importitem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'LCL') AND ([size] = 40) "+Filter+" and (restow = 0 or restow is null)  "+
				"and (transhipment = 0 or transhipment is null) GROUP BY scn, contStatus) a8 ON a.scn = a8.scn "+
				"LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS LCL45 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.restow, i.transhipment from importitem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'LCL') AND ([size] = 45) "+Filter+" and (restow = 0 or restow is null)  "+
				"and (transhipment = 0 or transhipment is null) GROUP BY scn, contStatus) a9 ON a.scn = a9.scn ";
			
			// Stored under WICLOADINGVESSEL rather than WICLOADING, so callers tell the two
			// discharge counts apart by table name.
			bool blnSuccess = OpenTable("WICLOADINGVESSEL",strSql,ref dsUser);
			return blnSuccess;		
		}
		
		/// <summary>
		/// Counts transhipment containers of one scn that belong to one container agent, MT and FCL
		/// in 20, 40 and 45 feet only, so the row has six counts and no LCL columns. It uses the
		/// same non-'SC' or headerless wic records as OpenWicDischargeNoSplit. It requires
		/// transhipment = 1, which excludes NULL and 0, and it does not look at restow. Base row a
		/// is filtered by both scn and contagent. An agent with no import items on that scn
		/// therefore gives an empty result rather than a row of zeros.
		/// </summary>
		public bool OpenWicTranshipImp(string scn,string contAgent,string Filter)
		{
			// Both keys are escaped before being quoted. Each appears in base row a and again in
			// all six count subqueries.
			scn = EscapeSqlLiteral(scn);
			// contagent is compared by plain equality everywhere, so an import item whose
			// contagent is NULL never matches.
			contAgent = EscapeSqlLiteral(contAgent);
			// Unlike the discharge queries, each count subquery filters on scn and contagent
			// itself, so its groups cover only the requested scn and agent before the join. The
			// derived columns are scn, containerno, contstatus, size, unloaded, transhipment and
			// contagent. Restow is not among them, so Filter cannot refer to it. Filter sits
			// directly between the closing quote and GROUP BY with no space on either side, so a
			// non-empty value needs a leading AND and a trailing space. Example: two FCL 40-foot
			// transhipment containers give fcl40 = 2 and zeros elsewhere.
			string strSql = "SELECT a.scn, isnull(mt20,0) as mt20, isnull(mt40,0) as mt40, isnull(mt45,0) as mt45, isnull(fcl20,0) as fcl20, isnull(fcl40,0) as fcl40, isnull(fcl45,0) as fcl45 "+
				"FROM (SELECT     SCN, COUNT(*) AS DUMMY  "+
				"FROM importItem WHERE scn = '"+scn+"'and contagent = '"+contAgent+"'  GROUP BY scn) a LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS mt20 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.transhipment, i.contagent from importItem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where (wh.craneno <> 'SC' or wh.craneno is null) group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'MT') AND ([size] = 20) AND transhipment = 1 and scn ='"+scn+"' and contagent = '"+contAgent+"'"+Filter+"GROUP BY scn, contStatus) a1 ON a.SCN = a1.scn "+
				"LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS mt40 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.transhipment, i.contagent from importItem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where (wh.craneno <> 'SC' or wh.craneno is null) group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'MT') AND ([size] = 40) AND transhipment = 1 and scn ='"+scn+"' and contagent = '"+contAgent+"'"+Filter+"GROUP BY scn, contStatus) a2 ON a.scn = a2.scn "+
				"LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS mt45 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.transhipment, i.contagent from importItem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where (wh.craneno <> 'SC' or wh.craneno is null) group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'MT') AND ([size] = 45) AND transhipment = 1 and scn ='"+scn+"' and contagent = '"+contAgent+"'"+Filter+"GROUP BY scn, contStatus) a3 ON a.scn = a3.scn "+
				"LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS FCL20 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.transhipment, i.contagent from importItem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where (wh.craneno <> 'SC' or wh.craneno is null) group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'FCL') AND ([size] = 20) AND transhipment = 1 and scn ='"+scn+"' and contagent = '"+contAgent+"'"+Filter+"GROUP BY scn, contStatus) a4 ON a.scn = a4.scn "+
				"LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS FCL40 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.transhipment, i.contagent from importItem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where (wh.craneno <> 'SC' or wh.craneno is null) group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'FCL') AND ([size] = 40) AND transhipment = 1 and scn ='"+scn+"' and contagent = '"+contAgent+"'"+Filter+"GROUP BY scn, contStatus) a5 ON a.scn = a5.scn "+
				"LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS FCL45 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.transhipment, i.contagent from importItem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where (wh.craneno <> 'SC' or wh.craneno is null) group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'FCL') AND ([size] = 45) AND transhipment = 1 and scn ='"+scn+"' and contagent = '"+contAgent+"'"+Filter+"GROUP BY scn, contStatus) a6 ON a.scn = a6.scn ";

			// The result goes into dsUser as WICTRANSHIPIMP, and the caller gets back OpenTable's
			// success flag.
			bool blnSuccess = OpenTable("WICTRANSHIPIMP",strSql,ref dsUser);
			return blnSuccess;				
		}

		/// <summary>
		/// Same as OpenWicTranshipImp, except that each derivedtbl keeps only wic rows whose header
		/// craneno equals 'SC'. Wic rows with no header are left out because their NULL craneno
		/// fails the equality. Nothing else changes: the six-count row shape, the agent filter, the
		/// transhipment = 1 rule, and the empty result for an agent without import items on the
		/// scn.
		/// </summary>
		public bool OpenWicTranshipImpVessel(string scn,string contAgent,string Filter)
		{
			// Escaped the same way as in the other methods, then quoted into the base row and into
			// every subquery.
			scn = EscapeSqlLiteral(scn);
			contAgent = EscapeSqlLiteral(contAgent);
			// Filter is placed exactly as in OpenWicTranshipImp, right before GROUP BY with no
			// space, in all six subqueries. A non-empty value needs the same leading AND and
			// trailing space.
			string strSql = "SELECT a.scn, isnull(mt20,0) as mt20, isnull(mt40,0) as mt40, isnull(mt45,0) as mt45, isnull(fcl20,0) as fcl20, isnull(fcl40,0) as fcl40, isnull(fcl45,0) as fcl45 "+
				"FROM (SELECT     SCN, COUNT(*) AS DUMMY  "+
				"FROM importItem WHERE scn = '"+scn+"'and contagent = '"+contAgent+"'  GROUP BY scn) a LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS mt20 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.transhipment, i.contagent from importItem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'MT') AND ([size] = 20) AND transhipment = 1 and scn ='"+scn+"' and contagent = '"+contAgent+"'"+Filter+"GROUP BY scn, contStatus) a1 ON a.SCN = a1.scn "+
				"LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS mt40 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.transhipment, i.contagent from importItem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'MT') AND ([size] = 40) AND transhipment = 1 and scn ='"+scn+"' and contagent = '"+contAgent+"'"+Filter+"GROUP BY scn, contStatus) a2 ON a.scn = a2.scn "+
				"LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS mt45 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.transhipment, i.contagent from importItem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'MT') AND ([size] = 45) AND transhipment = 1 and scn ='"+scn+"' and contagent = '"+contAgent+"'"+Filter+"GROUP BY scn, contStatus) a3 ON a.scn = a3.scn "+
				"LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS FCL20 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.transhipment, i.contagent from importItem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'FCL') AND ([size] = 20) AND transhipment = 1 and scn ='"+scn+"' and contagent = '"+contAgent+"'"+Filter+"GROUP BY scn, contStatus) a4 ON a.scn = a4.scn "+
				"LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS FCL40 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.transhipment, i.contagent from importItem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'FCL') AND ([size] = 40) AND transhipment = 1 and scn ='"+scn+"' and contagent = '"+contAgent+"'"+Filter+"GROUP BY scn, contStatus) a5 ON a.scn = a5.scn "+
				"LEFT OUTER JOIN "+
				"(SELECT     scn, contStatus, COUNT(*) AS FCL45 "+
				"      FROM (select i.scn, i.containerno, i.contstatus, i.size, i.unloaded, i.transhipment, i.contagent from importItem i inner join (select w.scn, w.containerno, w.size from wic w left outer join wicdishdr wh on w.scn=wh.scn and w.refno=wh.refno where wh.craneno = 'SC' group by w.scn, w.containerno, w.size ) a on i.scn=a.scn and i.containerno=a.containerno ) derivedtbl "+
				"WHERE      (contStatus = 'FCL') AND ([size] = 45) AND transhipment = 1 and scn ='"+scn+"' and contagent = '"+contAgent+"'"+Filter+"GROUP BY scn, contStatus) a6 ON a.scn = a6.scn ";

			// Named WICTRANSHIPIMPVESSEL so callers can tell it from the WICTRANSHIPIMP table of
			// the non-'SC' count.
			bool blnSuccess = OpenTable("WICTRANSHIPIMPVESSEL",strSql,ref dsUser);
			return blnSuccess;				
		}
  }
}
