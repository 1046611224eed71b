/*
 * Turns cell values that may be null or DBNull into a date, int or bool, giving DateTime.MinValue,
 * 0 or false for a missing value. It also attaches a custom summary to a grid's first band. Values
 * that are present go through Convert, so text that cannot be converted still throws.
 */
using System;
using System.Drawing;
using Infragistics.Win.UltraWinGrid;

namespace SolvoRio.SyriTia.Utilities
{
    /// <summary>
    /// Reads grid and DataRow cell values that may be NULL, and adds the grids' custom summary.
    /// </summary>
    public static class InfraCellValueUtil
    {
        public static DateTime GetDateValEx(object value)
        {
            if (value == null || value == DBNull.Value)
                return DateTime.MinValue;
            return Convert.ToDateTime(value);
        }

        public static int GetIntVal(object value)
        {
            if (value == null || value == DBNull.Value)
                return 0;
            return Convert.ToInt32(value);
        }

        public static bool GetBoolVal(this object value)
        {
            if (value == null || value == DBNull.Value)
                return false;
            return Convert.ToBoolean(value);
        }

        public static void DbGridSummaryCustom(UltraGrid grid, ICustomSummaryCalculator calc, string columnKey, string caption)
        {
            UltraGridBand cBand = grid.DisplayLayout.Bands[0];
            // A band that already has any summary is left unchanged, so calling this again for the
            // same grid adds nothing, even with another column or calculator.
            if (cBand.Summaries.Count > 0) return;
            SummarySettings sumset = cBand.Summaries.Add(SummaryType.Custom, calc, cBand.Columns[columnKey],
                SummaryPosition.UseSummaryPositionColumn, null);

            sumset.SummaryPosition = SummaryPosition.Left;
            // The value is formatted with {0:#####}: with caption Containers, 12 shows as "Total
            // Containers = 12 Unit", while 0 produces no digits at all.
            sumset.DisplayFormat = "Total " + caption + " = {0:#####} Unit";
            sumset.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
            sumset.Appearance.ForeColor = Color.Maroon;
            sumset.Appearance.BackColor = Color.Ivory;

            cBand.Override.BorderStyleSummaryValue = Infragistics.Win.UIElementBorderStyle.Solid;
            cBand.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
            cBand.Override.SummaryFooterAppearance.BackColor = Color.White;
            cBand.Override.SummaryFooterCaptionAppearance.BackColor = Color.White;
            cBand.SummaryFooterCaption = "Summary";
        }
    }
}
