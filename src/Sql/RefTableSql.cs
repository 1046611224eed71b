/*
 * Fills look-up tables of a DataSet with reference data: ship calls from the gateway database, the
 * SCNs that have import or export items, containers and crane operators. Each Open method runs one
 * fixed SELECT into a table of a fixed name through OpenTable and returns whether it succeeded.
 * The master_scn table is read from the database named by the GatewaySqlDatabase setting.
 */
using System.Data;
using System.Configuration;
using SolvoRio.MSSqlConnect;

namespace SolvoRio.SyriTia.Sql
{
    /// <summary>
    /// Look-up tables of the reference data: first column the code, second its name.
    /// </summary>
    public class RefTableSql : SqlBaseLib
    {
        /// <summary>
        /// Static, so the user name set once by the main window is shared by every instance.
        /// </summary>
        public static string pub_Userid = "";

        private string egwaydb = ConfigurationManager.AppSettings["GatewaySqlDatabase"];

        public bool OpenShipMoveIn(DataSet ds)
        {
            return OpenTable("SHIPMOVEIN", "SELECT internal_scn AS SCN, vsl_name AS [Vessel Name], voy_no AS Voyage, ata AS ATA FROM " +
                egwaydb + ".dbo.master_scn WHERE ata IS NOT NULL ORDER BY ata DESC", ref ds);
        }

        public bool OpenShipFile(DataSet ds)
        {
            return OpenTable("SHIPFILE", "SELECT internal_scn AS SCN, vsl_name AS [Vessel Name], voy_no AS Voyage, ata AS ATA FROM " +
                egwaydb + ".dbo.master_scn ORDER BY internal_scn", ref ds);
        }

        public bool OpenImportScnTb(DataSet ds)
        {
            // The left outer join keeps an SCN that has no master_scn row, with empty vessel name
            // and voyage; DISTINCT folds the many items of one SCN and vessel into a single row.
            return OpenTable("IMPORTSCN", "SELECT DISTINCT i.scn AS SCN, m.vsl_name AS [Vessel Name], m.voy_no AS Voyage FROM ImportItem i LEFT OUTER JOIN " +
                egwaydb + ".dbo.master_scn m ON m.internal_scn = i.scn ORDER BY i.scn", ref ds);
        }

        public bool OpenExportScnTb(DataSet ds)
        {
            return OpenTable("EXPORTSCN", "SELECT DISTINCT i.scn AS SCN, m.vsl_name AS [Vessel Name], m.voy_no AS Voyage FROM ExportItem i LEFT OUTER JOIN " +
                egwaydb + ".dbo.master_scn m ON m.internal_scn = i.scn ORDER BY i.scn", ref ds);
        }

        public bool OpenContainerTable(DataSet ds)
        {
            return OpenTable("CONTAINER", "SELECT containerno AS [Container No], type AS [Type], [size] AS [Size], operator AS [Operator] FROM Container ORDER BY containerno", ref ds);
        }

        public bool OpenCraneOperator(DataSet ds)
        {
            return OpenTable("CRANEOPERATOR", "SELECT code AS Code, name AS Name FROM craneOperator ORDER BY code", ref ds);
        }
    }
}
