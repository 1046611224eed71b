using System;
using System.Data;

namespace SolvoRio.SyriTia.Utilities
{
	/// <summary>
	/// Lookup of a reference table: the caller fills ds (RefTableSql.OpenXxx)
	/// before ShowDialog; the first table of ds is listed with all its columns.
	/// </summary>
	public class LookUpFrm : ra.StandardUI.frmLookup
	{
		public DataSet ds = new DataSet();

		public LookUpFrm()
		{
			this.Load += new System.EventHandler(this.LookUpFrm_Load);
		}

		public bool bSelected
		{
			get { return bSelect; }
		}

		public string GetCode
		{
			get { return sSelected[0]; }
		}

		public string GetName
		{
			get { return sSelected[1]; }
		}

		private void LookUpFrm_Load(object sender, System.EventArgs e)
		{
			if (ds.Tables.Count == 0)
				return;

			DataTable table = ds.Tables[0];
			string columns = "";
			foreach (DataColumn col in table.Columns)
				columns += (columns == "" ? "" : ",") + col.ColumnName;
			FillList("Lookup - " + table.TableName, table, "", columns, columns, "120,250", ",");
		}
	}
}
