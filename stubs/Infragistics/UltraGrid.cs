// Stand-in for Infragistics (Infragistics.Win.UltraWinGrid.UltraGrid): a grid that shows a bound
// DataTable through a Windows Forms DataGridView, with a caption and a summary area of its own.

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	public class UltraGrid : Control, ISupportInitialize
	{
		private UltraGridLayout displayLayout;
		private DataGridView view;
		private object dataSource;
		private IUIElementCreationFilter creationFilter;
		private RowsCollection rows = new RowsCollection();
		private UIElement rootElement;
		private UIElement captionElement;
		private UIElement rowsElement;
		private UIElement summaryElement;

		public event InitializeLayoutEventHandler InitializeLayout;

		public UltraGrid()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
				| ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			displayLayout = new UltraGridLayout(this);

			view = new DataGridView();
			// The stub's grid is always read-only and never lets the user add or delete rows,
			// whereas an Infragistics UltraGrid lets the user edit cells by default.
			view.ReadOnly = true;
			view.AllowUserToAddRows = false;
			view.AllowUserToDeleteRows = false;
			view.AllowUserToResizeRows = false;
			view.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			view.BackgroundColor = Color.White;
			view.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			view.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
			view.CellFormatting += new DataGridViewCellFormattingEventHandler(View_CellFormatting);
			view.MouseDown += new MouseEventHandler(View_MouseDown);
			Controls.Add(view);

			BuildElements();
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public UltraGridLayout DisplayLayout
		{
			get { return displayLayout; }
		}

		// Setting the source binds it. A DataTable set from another thread is copied there
		// and shown on the grid's own thread.
		public object DataSource
		{
			get { return dataSource; }
			set
			{
				dataSource = value;
				// The stub binds a copy of the table, so rows later changed, added or removed in
				// the source are not shown until DataSource is set again or DataBind is called.
				// Infragistics binds to the source itself and follows its changes.
				DataTable table = CopyOf(value);
				if (InvokeRequired)
					BeginInvoke(new Action<DataTable>(Bind), table);
				else
					Bind(table);
			}
		}

		public void DataBind()
		{
			Bind(CopyOf(dataSource));
		}

		public IUIElementCreationFilter CreationFilter
		{
			get { return creationFilter; }
			set
			{
				creationFilter = value;
				BuildElements();
			}
		}

		internal UIElement RootElement
		{
			get { return rootElement; }
		}

		internal DataGridView View
		{
			get { return view; }
		}

		private UltraGridBand Band
		{
			get { return displayLayout.Bands[0]; }
		}

		private static DataTable CopyOf(object source)
		{
			DataTable table = source as DataTable;
			return table == null ? null : table.Copy();
		}

		// Builds the band's columns and rows from the table, lets the program lay them out
		// (InitializeLayout), shows them and calculates the summaries.
		private void Bind(DataTable table)
		{
			UltraGridBand band = Band;
			band.Columns.List.Clear();
			rows = new RowsCollection();
			if (table != null)
			{
				foreach (DataColumn column in table.Columns)
					band.Columns.List.Add(new UltraGridColumn(column));
				foreach (DataRow row in table.Rows)
					rows.List.Add(new UltraGridRow(row));
			}

			if (InitializeLayout != null)
				InitializeLayout(this, new InitializeLayoutEventArgs(displayLayout));

			ShowRows(table);
			ShowSummaries();
		}

		private void ShowRows(DataTable table)
		{
			UltraGridBand band = Band;
			view.Rows.Clear();
			view.Columns.Clear();
			view.ColumnHeadersHeight = Math.Max(1, band.ColHeaderLines) * Font.Height + 8;

			foreach (UltraGridColumn column in band.Columns.List)
			{
				DataGridViewTextBoxColumn viewColumn = new DataGridViewTextBoxColumn();
				viewColumn.Name = column.Key;
				viewColumn.HeaderText = column.Header.Caption;
				viewColumn.Visible = !column.Hidden;
				viewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
				view.Columns.Add(viewColumn);
			}
			if (view.Columns.Count == 0)
				return;

			DataGridViewRow[] viewRows = new DataGridViewRow[rows.List.Count];
			for (int i = 0; i < viewRows.Length; i++)
			{
				viewRows[i] = new DataGridViewRow();
				viewRows[i].CreateCells(view, table.Rows[i].ItemArray);
				viewRows[i].Tag = rows.List[i];
			}
			view.Rows.AddRange(viewRows);
			view.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
		}

		// Calculates every summary of the band over the rows shown, then rebuilds the elements.
		internal void ShowSummaries()
		{
			foreach (SummarySettings settings in Band.Summaries.List)
				settings.Calculate(rows);
			BuildElements();
		}

		// Builds the grid's elements: the caption, the rows area and the summary area below the rows.
		// The creation filter may move them; the rows and the summary are then shown where they are.
		private void BuildElements()
		{
			if (view == null)
				return;

			rootElement = new UIElement(null, ClientRectangle, null);
			captionElement = null;
			rowsElement = null;
			summaryElement = null;

			if (creationFilter == null || !creationFilter.BeforeCreateChildElements(rootElement))
			{
				Rectangle area = ClientRectangle;
				if (Text.Length > 0)
				{
					captionElement = new UIElement(rootElement, new Rectangle(area.X, area.Y, area.Width, LineHeight), null);
					rootElement.ChildElements.Add(captionElement);
					area = new Rectangle(area.X, area.Y + LineHeight, area.Width, area.Height - LineHeight);
				}

				int summaryHeight = SummaryHeight();
				rowsElement = new DataAreaUIElement(rootElement,
					new Rectangle(area.X, area.Y, area.Width, area.Height - summaryHeight), this);
				rootElement.ChildElements.Add(rowsElement);
				if (summaryHeight > 0)
				{
					summaryElement = new SummaryFooterUIElement(rootElement,
						new Rectangle(area.X, area.Bottom - summaryHeight, area.Width, summaryHeight));
					rootElement.ChildElements.Add(summaryElement);
				}
			}
			if (creationFilter != null)
				creationFilter.AfterCreateChildElements(rootElement);

			view.Visible = rowsElement != null;
			if (rowsElement != null)
				view.Bounds = rowsElement.Rect;
			Invalidate();
		}

		private int LineHeight
		{
			get { return Font.Height + 8; }
		}

		private int SummaryHeight()
		{
			int lines = Band.Summaries.Count;
			if (lines > 0 && SummaryCaptionVisible())
				lines++;
			return lines * LineHeight;
		}

		private bool SummaryCaptionVisible()
		{
			DefaultableBoolean visible = Band.Override.SummaryFooterCaptionVisible;
			if (visible == 0)
				visible = displayLayout.Override.SummaryFooterCaptionVisible;
			return visible != DefaultableBoolean.False;
		}

		private static Color Pick(Color bandColor, Color layoutColor, Color defaultColor)
		{
			if (!bandColor.IsEmpty)
				return bandColor;
			return layoutColor.IsEmpty ? defaultColor : layoutColor;
		}

		private static UIElementBorderStyle Pick(UIElementBorderStyle bandStyle, UIElementBorderStyle layoutStyle)
		{
			return bandStyle != 0 ? bandStyle : layoutStyle;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (captionElement != null)
			{
				Rectangle rect = captionElement.Rect;
				e.Graphics.FillRectangle(SystemBrushes.Control, rect);
				using (Font bold = new Font(Font, FontStyle.Bold))
					TextRenderer.DrawText(e.Graphics, Text, bold, rect, ForeColor,
						TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			}
			if (summaryElement != null)
				PaintSummaries(e.Graphics, summaryElement.Rect);
		}

		// The summary footer: an optional caption line, then one line per summary, its value
		// shown with DisplayFormat at the left of the footer.
		private void PaintSummaries(Graphics g, Rectangle rect)
		{
			UltraGridBand band = Band;
			UltraGridOverride bandOverride = band.Override;
			UltraGridOverride layoutOverride = displayLayout.Override;

			Color footerBack = Pick(bandOverride.SummaryFooterAppearance.BackColor,
				layoutOverride.SummaryFooterAppearance.BackColor, SystemColors.Control);
			using (Brush brush = new SolidBrush(footerBack))
				g.FillRectangle(brush, rect);

			int y = rect.Y;
			if (SummaryCaptionVisible())
			{
				Rectangle line = new Rectangle(rect.X, y, rect.Width, LineHeight);
				Color captionBack = Pick(bandOverride.SummaryFooterCaptionAppearance.BackColor,
					layoutOverride.SummaryFooterCaptionAppearance.BackColor, footerBack);
				using (Brush brush = new SolidBrush(captionBack))
					g.FillRectangle(brush, line);
				TextRenderer.DrawText(g, band.SummaryFooterCaption ?? "Grand Summaries", Font, line, ForeColor,
					TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
				y += LineHeight;
			}

			bool valueBorder = Pick(bandOverride.BorderStyleSummaryValue, layoutOverride.BorderStyleSummaryValue)
				== UIElementBorderStyle.Solid;
			foreach (SummarySettings settings in band.Summaries.List)
			{
				Appearance appearance = settings.Appearance;
				string text = settings.Text;
				int width = Math.Min(rect.Width - 4, TextRenderer.MeasureText(text, Font).Width + 24);
				Rectangle box = new Rectangle(rect.X + 2, y + 2, width, LineHeight - 4);
				if (!appearance.BackColor.IsEmpty)
				{
					using (Brush brush = new SolidBrush(appearance.BackColor))
						g.FillRectangle(brush, box);
				}
				TextFormatFlags flags = TextFormatFlags.VerticalCenter
					| (appearance.TextHAlign == HAlign.Center ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left);
				TextRenderer.DrawText(g, text, Font, box, appearance.ForeColor.IsEmpty ? ForeColor : appearance.ForeColor, flags);
				if (valueBorder)
					g.DrawRectangle(SystemPens.ControlDark, box);
				y += LineHeight;
			}

			if (Pick(bandOverride.BorderStyleRow, layoutOverride.BorderStyleRow) == UIElementBorderStyle.Solid)
				g.DrawRectangle(SystemPens.ControlDark, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			BuildElements();
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			BuildElements();
		}

		// A column's Format applies to the values that can be formatted (dates, numbers).
		private void View_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.ColumnIndex < 0 || e.ColumnIndex >= Band.Columns.Count)
				return;
			string format = Band.Columns[e.ColumnIndex].Format;
			IFormattable value = e.Value as IFormattable;
			if (format != null && value != null)
			{
				e.Value = value.ToString(format, CultureInfo.CurrentCulture);
				e.FormattingApplied = true;
			}
		}

		// Clicks on the rows are the grid's own clicks, in the grid's coordinates.
		private void View_MouseDown(object sender, MouseEventArgs e)
		{
			OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, e.X + view.Left, e.Y + view.Top, e.Delta));
		}
	}

	// The area that shows the rows (with their headers); a point over a row gives that row's element.
	public class DataAreaUIElement : UIElement
	{
		private UltraGrid grid;

		internal DataAreaUIElement(UIElement parent, Rectangle rect, UltraGrid grid)
			: base(parent, rect, null)
		{
			this.grid = grid;
		}

		public override UIElement ElementFromPoint(Point point)
		{
			DataGridView view = grid.View;
			DataGridView.HitTestInfo hit = view.HitTest(point.X - Rect.X, point.Y - Rect.Y);
			if (hit.RowIndex < 0 || (hit.Type != DataGridViewHitTestType.Cell && hit.Type != DataGridViewHitTestType.RowHeader))
				return this;

			Rectangle rowRect = view.GetRowDisplayRectangle(hit.RowIndex, true);
			rowRect.Offset(Rect.Location);
			return new UIElement(this, rowRect, view.Rows[hit.RowIndex].Tag);
		}
	}

	// The area that shows the band's summaries.
	public class SummaryFooterUIElement : UIElement
	{
		internal SummaryFooterUIElement(UIElement parent, Rectangle rect)
			: base(parent, rect, null)
		{
		}
	}
}
