/*
 * Declares two callback signatures, each taking one summary value and returning nothing.
 */
namespace SolvoRio.SyriTia.Inquiry
{
    public delegate void GridSummary(GridSummaryValue summ);

    public delegate void WICGridSummary(WICSummaryValue summ);

}
