using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace SolvoRio.SyriTia.Utilities
{
    /// <summary>
    /// Creation filter of the inquiry grids: shows the summary area at the top of the rows
    /// instead of below them.
    /// </summary>
    public class RowSummaryTopcreationFilter : Infragistics.Win.IUIElementCreationFilter
    {
        public RowSummaryTopcreationFilter()
        {
        }

        public bool BeforeCreateChildElements(UIElement parent)
        {
            // the grid builds its own elements
            return false;
        }

        public void AfterCreateChildElements(UIElement parent)
        {
            UIElement rowsArea = null;
            UIElement summaryArea = null;

            foreach (UIElement element in parent.ChildElements)
            {
                if (element is DataAreaUIElement)
                    rowsArea = element;
                else if (element is SummaryFooterUIElement)
                    summaryArea = element;
            }
            if (rowsArea == null || summaryArea == null) return;

            Rectangle rows = rowsArea.Rect;
            Rectangle summary = summaryArea.Rect;
            if (summary.Top <= rows.Top) return;

            // the summary takes the top of the rows area, the rows move down by its height
            summaryArea.Rect = new Rectangle(summary.Left, rows.Top, summary.Width, summary.Height);
            rowsArea.Rect = new Rectangle(rows.Left, rows.Top + summary.Height, rows.Width, rows.Height);
        }
    }
}
