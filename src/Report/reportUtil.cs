/*
 * Renders every table of a DataSet onto printed pages, either straight to the printer or into a
 * preview dialog that fills the primary screen's working area. callReport keeps the report name
 * and DataSet in fields and wires two handlers: doc_BeginPrint zeroes the table, row and page
 * cursors, and doc_PrintPage draws the title, the info line and the page number on each page, then
 * resumes at the saved table and row until the page is full. TableLayout sets shared column widths
 * and scaled fonts when a table starts, and DrawRow reads them for every header and data row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace SolvoRio.SyriTia.Report
{
	/// <summary>
	/// Prints the tables of a DataSet as a plain listing (title, report values,
	/// then every table with its column names and rows).
	/// </summary>
	public class reportUtil
	{
		/// <summary>
		/// Used as the page title when it is neither null nor empty; otherwise Title falls back to
		/// the report name given to callReport.
		/// </summary>
		public string RptTitle = "";
		public string UserID = "";
		public string time = "";
		public string shift = "";
		/// <summary>
		/// Shown as the user only when UserID is null or empty.
		/// </summary>
		public string sUserName_p = "";

		private string sReportName;
		private DataSet dsReport;
		/// <summary>
		/// nTable and nRow mark where the next page resumes and persist between PrintPage calls;
		/// doc_BeginPrint resets them, so each print run starts again at the first table.
		/// </summary>
		private int nTable;
		private int nRow;
		private int nPage;
		/// <summary>
		/// Per-column widths of the table being printed, set by TableLayout and indexed by column
		/// in DrawRow.
		/// </summary>
		private float[] fWidths;

		private Font fntTitle = new Font("Arial", 14, FontStyle.Bold);
		private Font fntBold = new Font("Arial", 8, FontStyle.Bold);
		private Font fntText = new Font("Arial", 8);
		private Font fntColHead;
		private Font fntCell;

		public reportUtil()
		{
		}

		public void callReport(string reportName, bool bPrint, Form owner, ref DataSet ds)
		{
			sReportName = reportName;
			// Only the reference is kept, and the pages read it during Print or the preview, so
			// the DataSet must stay unchanged until callReport returns.
			dsReport = ds;

			PrintDocument doc = new PrintDocument();
			doc.DocumentName = reportName;
			doc.BeginPrint += new PrintEventHandler(this.doc_BeginPrint);
			doc.PrintPage += new PrintPageEventHandler(this.doc_PrintPage);

			if (bPrint)
				doc.Print();
			else
			{
				PrintPreviewDialog dlg = new PrintPreviewDialog();
				dlg.Document = doc;
				dlg.Text = "Print Preview - " + Title();
				dlg.StartPosition = FormStartPosition.Manual;
				dlg.Bounds = Screen.PrimaryScreen.WorkingArea;
				dlg.ShowDialog(owner);
				dlg.Dispose();
			}
			doc.Dispose();
		}

		private string Title()
		{
			return RptTitle != null && RptTitle != "" ? RptTitle : sReportName;
		}

		private string Info()
		{
			string s = "";
			string user = UserID != null && UserID != "" ? UserID : sUserName_p;
			if (user != null && user != "")
				s += "User: " + user + "    ";
			if (time != null && time != "")
				s += "Date: " + time + "    ";
			if (shift != null && shift != "")
				s += "Shift: " + shift + "    ";
			// With UserID "u1", time empty and shift "A", the result is "User: u1    Shift: A
			// Printed: " followed by the current time.
			return s + "Printed: " + DateTime.Now.ToString("dd/MM/yyyy HH:mm");
		}

		private static string CellText(object value)
		{
			if (value is DateTime)
				return ((DateTime)value).ToString("dd/MM/yyyy HH:mm");
			// DBNull cells become empty text, because DBNull.ToString returns an empty string.
			return value.ToString();
		}

		// column widths and fonts of a table; a table wider than the page gets a smaller font
		private void TableLayout(Graphics g, DataTable table, float pageWidth)
		{
			fWidths = new float[table.Columns.Count];
			float total = 0;
			for (int c = 0; c < table.Columns.Count; c++)
			{
				// Each width starts at the header's bold width, grows to the widest cell, gets 8
				// units of padding and is capped at a third of the page, so on a 540-wide page a
				// 300-wide column becomes 180.
				fWidths[c] = g.MeasureString(table.Columns[c].ColumnName, fntBold).Width;
				foreach (DataRow row in table.Rows)
					fWidths[c] = Math.Max(fWidths[c], g.MeasureString(CellText(row[c]), fntText).Width);
				fWidths[c] = Math.Min(fWidths[c] + 8, pageWidth / 3);
				total += fWidths[c];
			}
			// When the capped widths still exceed the page, all widths and both fonts shrink by
			// the same factor; a total of 720 on a 540 page gives a scale of 0.75 and 6-point
			// fonts.
			float scale = total > pageWidth ? pageWidth / total : 1;
			for (int c = 0; c < fWidths.Length; c++)
				fWidths[c] = fWidths[c] * scale;
			// The previous table's fonts are disposed before they are replaced; both are always
			// created together, so testing one of them is enough.
			if (fntColHead != null) { fntColHead.Dispose(); fntCell.Dispose(); }
			fntColHead = new Font("Arial", 8 * scale, FontStyle.Bold);
			fntCell = new Font("Arial", 8 * scale);
		}

		private void DrawRow(Graphics g, string[] texts, Font font, float left, float y)
		{
			// NoWrap with ellipsis trimming keeps each cell on one line inside its column, and
			// longer text ends in an ellipsis.
			StringFormat fmt = new StringFormat(StringFormatFlags.NoWrap);
			fmt.Trimming = StringTrimming.EllipsisCharacter;
			float x = left;
			for (int c = 0; c < texts.Length; c++)
			{
				g.DrawString(texts[c], font, Brushes.Black, new RectangleF(x, y, fWidths[c], font.GetHeight(g)), fmt);
				x += fWidths[c];
			}
			fmt.Dispose();
		}

		private void doc_BeginPrint(object sender, PrintEventArgs e)
		{
			nTable = 0;
			nRow = 0;
			nPage = 0;
		}

		private void doc_PrintPage(object sender, PrintPageEventArgs e)
		{
			// Mono places text right only in the device unit: points on a printer, 1/100 inch in the preview
			Graphics g = e.Graphics;
			float k = 1;
			// Only the printer path switches to points, and k converts MarginBounds from
			// hundredths of an inch to points, so 100 becomes 72.
			if (!((PrintDocument)sender).PrintController.IsPreview)
			{
				g.PageUnit = GraphicsUnit.Point;
				k = 0.72f;
			}
			Rectangle m = e.MarginBounds;
			RectangleF area = new RectangleF(m.X * k, m.Y * k, m.Width * k, m.Height * k);
			float lineH = fntText.GetHeight(g) + 2;
			float y = area.Top;

			nPage++;
			g.DrawString(Title(), fntTitle, Brushes.Black, area.Left, y);
			y += fntTitle.GetHeight(g) + 4;
			g.DrawString(Info(), fntText, Brushes.Black, area.Left, y);
			// The page number sits at the bottom edge of the margin area, below the space that the
			// rows fill.
			g.DrawString("Page " + nPage, fntText, Brushes.Black, area.Left, area.Bottom);
			y += lineH * 2;

			while (nTable < dsReport.Tables.Count)
			{
				DataTable table = dsReport.Tables[nTable];
				// A table needs room for its title, its header and at least one row (three lines);
				// otherwise it starts on the next page.
				if (y + lineH * 3 > area.Bottom)
				{
					e.HasMorePages = true;
					return;
				}
				// Layout runs only when a table starts, so a table that continues onto later pages
				// keeps the same widths and fonts.
				if (nRow == 0)
					TableLayout(g, table, area.Width);
				float rowH = fntCell.GetHeight(g) + 2;

				g.DrawString(table.TableName + (nRow > 0 ? " (continued)" : "  (" + table.Rows.Count + " rows)"),
					fntBold, Brushes.Black, area.Left, y);
				y += lineH;
				string[] texts = new string[table.Columns.Count];
				for (int c = 0; c < texts.Length; c++)
					texts[c] = table.Columns[c].ColumnName;
				DrawRow(g, texts, fntColHead, area.Left, y);
				y += rowH;
				g.DrawLine(Pens.Black, area.Left, y, area.Right, y);
				y += 2;

				while (nRow < table.Rows.Count)
				{
					// When the next row does not fit, the page ends with nRow pointing at that
					// row, and the next page repeats the table title and header before it.
					if (y + rowH > area.Bottom)
					{
						e.HasMorePages = true;
						return;
					}
					for (int c = 0; c < texts.Length; c++)
						texts[c] = CellText(table.Rows[nRow][c]);
					DrawRow(g, texts, fntCell, area.Left, y);
					y += rowH;
					nRow++;
				}
				nTable++;
				nRow = 0;
				y += lineH;
			}
			// Reached only after every table has been printed.
			e.HasMorePages = false;
		}
	}
}
