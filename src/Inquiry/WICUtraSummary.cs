using System;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using SolvoRio.SyriTia.Utilities;

namespace SolvoRio.SyriTia.Inquiry
{
    public class WICSummaryValue {
         public int count = 0;
         public int pick = 0;
         public int unpick = 0;
         public int n20 = 0;
         public int n40 = 0;
         public int n45 = 0;
         public int nFCL = 0;
         public int nLCL = 0;
         public int nMT = 0;
         public int nRESB = 0;
         public int nRESV = 0;
         public int nRESY = 0;
         public double nTonnage = 0.0;
    }

    /// <summary>
    /// Grid custom summary for the WIC list. The grid calls Begin once, Aggregate once per row,
    /// then End. End raises OnSummary with every counter and returns the row count shown in the
    /// footer.
    /// </summary>
    public class WICUtraSummary : ICustomSummaryCalculator
    {
        WICSummaryValue summ = new WICSummaryValue();
        public bool bRestow = false;

        public event WICGridSummary OnSummary;
        public void AggregateCustomSummary(SummarySettings summarySettings, UltraGridRow row)
        {
            object size = null;
            object wicTonnage = null;
            //우선 데이터를 추출한다.
            bool restowb = false;
            bool restowV = false;
            bool restowy = false;
            bool bWICPick = false;
            string sContType;
            int n_size = 0;
            

            size = row.Cells["SIZE"].Value; 
            sContType = row.Cells["contStatus"].Value.ToString();

            bWICPick = row.Cells["wicpicked"].Value.GetBoolVal();
            restowb = row.Cells["restowb"].Value.GetBoolVal();
            restowV = row.Cells["restowV"].Value.GetBoolVal();
            restowy = row.Cells["restowy"].Value.GetBoolVal();
           
            wicTonnage = row.Cells["tonnage"].Value;
            
            // Rows whose SIZE is null add to no counter at all, not even tonnage or count.
            if ( size == null )
                return;

            if ( wicTonnage != null )
            {
                // The unboxing cast needs the cell to hold a boxed double and throws for any other
                // type.
                summ.nTonnage += (double) wicTonnage;
            }

            // The three restow flags are independent, so one row can count in several of them.
            if ( restowb == true )
                summ.nRESB++;
            if ( restowV == true )
                summ.nRESV++;
            if (restowy == true)
                summ.nRESY++;
            // Every row that gets this far lands in exactly one of pick or unpick, so pick +
            // unpick == count.
            if ( bWICPick == true )
                  summ.pick++;
             else
                   summ.unpick++;

             n_size = Convert.ToInt32(size);
            // Sizes other than 20, 40 and 45 still add to count but fall in no size bucket. So n20
            // + n40 + n45 can be less than count.
            switch (n_size)
            {
               case 20:
                    summ.n20++;
                    break;
               case 40:
                    summ.n40++;
                     break;
               case 45:
                   summ.n45++;
                   break;
            }
              
            // The match is exact and case-sensitive. Any status other than "FCL" or "LCL" is
            // counted as MT, so nFCL + nLCL + nMT == count.
            if ( sContType.Equals("FCL") )
               summ.nFCL++;
            else if (sContType.Equals("LCL"))
               summ.nLCL++;
            else
                summ.nMT++;
            
            summ.count ++;
        }

        /// <summary>
        /// The same instance is reused for every recalculation, so all counters are zeroed here
        /// before the rows are aggregated again.
        /// </summary>
        public void BeginCustomSummary(SummarySettings summarySettings, RowsCollection rows)
        {
            summ.count = 0;            
            summ.n20 = 0;
            summ.n40 = 0;
            summ.n45 = 0;
            summ.nFCL = 0;
            summ.nLCL = 0;
            summ.nMT = 0;
            summ.nRESB = 0;
            summ.nRESV = 0;
            summ.nRESY = 0;
            summ.pick = 0;
            summ.unpick = 0;
            summ.nTonnage = 0.0;
        }

        public object EndCustomSummary(SummarySettings summarySettings, RowsCollection rows)
        {
            if ( OnSummary != null )
                 OnSummary(summ);
            // This is the value that the footer's DisplayFormat renders.
            return summ.count;
        }

       
    }
}
