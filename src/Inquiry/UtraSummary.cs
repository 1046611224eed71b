/*
 * Counts the gate pass grid's rows by container size and status, and adds up their tonnage, as an
 * Infragistics custom summary. The grid calls BeginCustomSummary, which starts a fresh
 * GridSummaryValue. It then calls AggregateCustomSummary once per row, then EndCustomSummary,
 * which raises OnSummary with the totals and returns the row count as the summary's value.
 */
using System;
using Infragistics.Win.UltraWinGrid;

namespace SolvoRio.SyriTia.Inquiry
{
    public class GridSummaryValue {
         public int count = 0;
         public int n20 = 0;
         public int n40 = 0;
         public int n45 = 0;
         public int nFCL = 0;
         public int nLCL = 0;
         public int nMT = 0;
         public double nTonnage = 0.0;
    }

    /// <summary>
    /// Custom summary of the gate pass grid: containers by size and status, and their tonnage.
    /// </summary>
    public class UtraSummary : ICustomSummaryCalculator
    {
        GridSummaryValue summ = new GridSummaryValue();

        public event GridSummary OnSummary;
        public void AggregateCustomSummary(SummarySettings summarySettings, UltraGridRow row)
        {
            object size = row.Cells["size"].Value;
            object tonnage = row.Cells["Tonnage"].Value;
            string sContType = row.Cells["status"].Value.ToString();

            // A row with no size is skipped entirely, adding neither tonnage nor count; a size
            // other than 20, 40 or 45 still counts in count but in no size bucket.
            if (size == DBNull.Value)
                return;

            if (tonnage != DBNull.Value)
                summ.nTonnage += Convert.ToDouble(tonnage);

            switch (Convert.ToInt32(size))
            {
                case 20: summ.n20++; break;
                case 40: summ.n40++; break;
                case 45: summ.n45++; break;
            }

            // The comparison is case-sensitive: any status other than exactly FCL or LCL,
            // including a NULL status (which ToString turns into an empty string), is counted in
            // nMT.
            if (sContType.Equals("FCL"))
                summ.nFCL++;
            else if (sContType.Equals("LCL"))
                summ.nLCL++;
            else
                summ.nMT++;

            summ.count++;
        }

        public void BeginCustomSummary(SummarySettings summarySettings, RowsCollection rows)
        {
            summ = new GridSummaryValue();
        }

        public object EndCustomSummary(SummarySettings summarySettings, RowsCollection rows)
        {
            if (OnSummary != null)
                OnSummary(summ);
            return summ.count;
        }
    }
}
