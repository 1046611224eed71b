// Stand-in for Infragistics (Infragistics.Win.UltraWinChart.UltraChart): a column chart of a
// DataTable drawn with GDI+, on screen and on a printer page.

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using Infragistics.UltraChart.Resources.Appearance;

namespace Infragistics.Win.UltraWinChart
{
	public class UltraChart : ScrollableControl
	{
		private static readonly Color[] SeriesColors =
		{
			Color.SteelBlue, Color.IndianRed, Color.SeaGreen, Color.Goldenrod,
			Color.MediumPurple, Color.DarkOrange, Color.Teal, Color.SaddleBrown
		};

		private ChartGridAppearance axis = new ChartGridAppearance();
		private DataAppearance data;
		private LegendAppearance legend = new LegendAppearance();
		private TitleAppearance titleLeft = new TitleAppearance();
		private TitleAppearance titleRight = new TitleAppearance();
		private TitleAppearance titleTop = new TitleAppearance();
		private TitleAppearance titleBottom = new TitleAppearance();

		// What DataBind took from the table: one group a row, one series a numeric column.
		private string[] groupLabels = new string[0];
		private string[] seriesNames = new string[0];
		private double[,] values = new double[0, 0];

		public UltraChart()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
				| ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			data = new DataAppearance(Bind);
		}

		public ChartGridAppearance Axis
		{
			get { return axis; }
		}

		public DataAppearance Data
		{
			get { return data; }
		}

		public LegendAppearance Legend
		{
			get { return legend; }
		}

		/// <summary>
		/// This property is stored but never drawn by the stub, so a chart with no data shows bare
		/// axes, whereas Infragistics shows this text when there is nothing to plot.
		/// </summary>
		public string EmptyChartText { get; set; }

		public Image ScrollBarImage { get; set; }

		public string[] UserLayerIndex { get; set; }

		public TitleAppearance TitleLeft
		{
			get { return titleLeft; }
		}

		public TitleAppearance TitleRight
		{
			get { return titleRight; }
		}

		public TitleAppearance TitleTop
		{
			get { return titleTop; }
		}

		public TitleAppearance TitleBottom
		{
			get { return titleBottom; }
		}

		// Prints the chart as shown, scaled to fit the page's margins, on one page. The drawing is
		// made on an image of three times the chart's size, which the page then shows.
		public void PrintChart(PrinterSettings printerSettings, PageSettings pageSettings)
		{
			using (Bitmap image = new Bitmap(Width * 3, Height * 3))
			using (PrintDocument document = new PrintDocument())
			{
				using (Graphics g = Graphics.FromImage(image))
				{
					g.ScaleTransform(3, 3);
					Draw(g, new Rectangle(0, 0, Width, Height));
				}

				document.PrinterSettings = printerSettings;
				document.DefaultPageSettings = pageSettings;
				document.PrintPage += delegate(object sender, PrintPageEventArgs e)
				{
					Rectangle page = e.MarginBounds;
					float scale = Math.Min((float)page.Width / Width, (float)page.Height / Height);
					e.Graphics.DrawImage(image, new RectangleF(page.X, page.Y, Width * scale, Height * scale));
					e.HasMorePages = false;
				};
				document.Print();
			}
		}

		private void Bind(object source)
		{
			DataTable table = source as DataTable;
			int labelColumn = -1;
			List<int> seriesColumns = new List<int>();
			if (table != null)
			{
				for (int c = 0; c < table.Columns.Count; c++)
				{
					Type type = table.Columns[c].DataType;
					TypeCode code = Type.GetTypeCode(type);
					if (type == typeof(string) && labelColumn < 0)
						labelColumn = c;
					else if (code >= TypeCode.SByte && code <= TypeCode.Decimal)
						seriesColumns.Add(c);
				}
			}

			int rowCount = table == null ? 0 : table.Rows.Count;
			groupLabels = new string[rowCount];
			seriesNames = new string[seriesColumns.Count];
			values = new double[rowCount, seriesColumns.Count];
			for (int s = 0; s < seriesColumns.Count; s++)
				seriesNames[s] = table.Columns[seriesColumns[s]].ColumnName;
			for (int r = 0; r < rowCount; r++)
			{
				DataRow row = table.Rows[r];
				groupLabels[r] = labelColumn < 0 ? (r + 1).ToString() : row[labelColumn].ToString();
				for (int s = 0; s < seriesColumns.Count; s++)
				{
					object value = row[seriesColumns[s]];
					values[r, s] = value == DBNull.Value ? 0.0 : Convert.ToDouble(value);
				}
			}
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Draw(e.Graphics, ClientRectangle);
		}

		// Titles at the edges, the legend at the right, then the Y axis from 0 to the largest
		// value and one group of bars per row.
		private void Draw(Graphics g, Rectangle bounds)
		{
			g.FillRectangle(Brushes.White, bounds);
			Rectangle area = Rectangle.Inflate(bounds, -6, -6);
			area = DrawTitle(g, titleTop, area, 0);
			area = DrawTitle(g, titleBottom, area, 180);
			area = DrawTitle(g, titleLeft, area, 270);
			area = DrawTitle(g, titleRight, area, 90);

			int span = area.Width * legend.SpanPercentage / 100;
			if (seriesNames.Length > 0)
			{
				Rectangle legendRect = new Rectangle(area.Right - span + legend.Margins.Left, area.Y + legend.Margins.Top,
					span - legend.Margins.Left - legend.Margins.Right, area.Height - legend.Margins.Top - legend.Margins.Bottom);
				DrawLegend(g, legendRect);
			}
			area.Width -= span;

			double largest = 0.0;
			foreach (double value in values)
				largest = Math.Max(largest, value);
			double step = TickStep(largest);
			double top = largest > 0.0 ? Math.Ceiling(largest / step) * step : step * 5;

			int labelWidth = (int)g.MeasureString(top.ToString("#,0.##"), Font).Width + 8;
			int groupLabelHeight = 0;
			foreach (string label in groupLabels)
				groupLabelHeight = Math.Max(groupLabelHeight, (int)g.MeasureString(label, Font).Width + 8);
			groupLabelHeight = Math.Min(groupLabelHeight, area.Height / 3);
			int half = Font.Height / 2;
			Rectangle plot = new Rectangle(area.X + labelWidth, area.Y + half, area.Width - labelWidth - 8,
				area.Height - groupLabelHeight - half - 4);
			if (plot.Width <= 0 || plot.Height <= 0)
				return;

			using (StringFormat right = new StringFormat())
			{
				right.Alignment = StringAlignment.Far;
				right.LineAlignment = StringAlignment.Center;
				for (int i = 0; i * step <= top + step / 2; i++)
				{
					float y = (float)(plot.Bottom - i * step / top * plot.Height);
					g.DrawLine(Pens.Gainsboro, plot.Left, y, plot.Right, y);
					g.DrawString((i * step).ToString("#,0.##"), Font, Brushes.Black,
						new RectangleF(area.X, y - Font.Height, labelWidth - 4, 2 * Font.Height), right);
				}

				int groups = groupLabels.Length;
				int series = seriesNames.Length;
				float groupWidth = groups == 0 ? 0 : (float)plot.Width / groups;
				float barWidth = series == 0 ? 0 : groupWidth * 0.75f / series;
				for (int r = 0; r < groups; r++)
				{
					float x = plot.Left + r * groupWidth + groupWidth * 0.125f;
					for (int s = 0; s < series; s++)
					{
						float height = (float)(values[r, s] / top * plot.Height);
						RectangleF bar = new RectangleF(x + s * barWidth, plot.Bottom - height, barWidth, height);
						using (Brush brush = new SolidBrush(SeriesColors[s % SeriesColors.Length]))
							g.FillRectangle(brush, bar);
						g.DrawRectangle(Pens.DimGray, bar.X, bar.Y, bar.Width, bar.Height);
					}

					// group labels read upwards, ending at the axis
					GraphicsState state = g.Save();
					g.TranslateTransform(plot.Left + (r + 0.5f) * groupWidth, plot.Bottom + 4);
					g.RotateTransform(-90);
					g.DrawString(groupLabels[r], Font, Brushes.Black,
						new RectangleF(-groupLabelHeight, -Font.Height, groupLabelHeight - 4, 2 * Font.Height), right);
					g.Restore(state);
				}
			}
			g.DrawLine(Pens.Black, plot.Left, plot.Top, plot.Left, plot.Bottom);
			g.DrawLine(Pens.Black, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
		}

		// A step of 1, 2 or 5 times a power of ten that gives about five ticks up to the value.
		private static double TickStep(double largest)
		{
			if (largest <= 0.0)
				return 1.0;
			double raw = largest / 5;
			double power = Math.Pow(10, Math.Floor(Math.Log10(raw)));
			double fraction = raw / power;
			double step = fraction <= 1 ? 1 : fraction <= 2 ? 2 : fraction <= 5 ? 5 : 10;
			return Math.Max(step * power, 1.0);
		}

		// Draws a title along one edge (angle 0 top, 90 right, 180 bottom, 270 left) and returns
		// the area that is left inside it.
		private Rectangle DrawTitle(Graphics g, TitleAppearance title, Rectangle area, int angle)
		{
			if (string.IsNullOrEmpty(title.Text))
				return area;
			Font font = title.Font ?? Font;
			int size = font.Height + 6;
			bool vertical = angle == 90 || angle == 270;
			int length = vertical ? area.Height : area.Width;

			using (StringFormat format = new StringFormat())
			{
				format.Alignment = title.HorizontalAlign;
				format.LineAlignment = StringAlignment.Center;
				format.FormatFlags = StringFormatFlags.NoWrap;
				if (angle == 0)
					g.DrawString(title.Text, font, Brushes.Black, new RectangleF(area.X, area.Y, length, size), format);
				else if (angle == 180)
					g.DrawString(title.Text, font, Brushes.Black, new RectangleF(area.X, area.Bottom - size, length, size), format);
				else
				{
					// left titles read upwards, right titles downwards
					GraphicsState state = g.Save();
					if (angle == 270)
						g.TranslateTransform(area.X, area.Bottom);
					else
						g.TranslateTransform(area.Right, area.Y);
					g.RotateTransform(angle == 270 ? -90 : 90);
					g.DrawString(title.Text, font, Brushes.Black, new RectangleF(0, 0, length, size), format);
					g.Restore(state);
				}
			}

			if (angle == 0)
				return new Rectangle(area.X, area.Y + size, area.Width, area.Height - size);
			if (angle == 180)
				return new Rectangle(area.X, area.Y, area.Width, area.Height - size);
			if (angle == 270)
				return new Rectangle(area.X + size, area.Y, area.Width - size, area.Height);
			return new Rectangle(area.X, area.Y, area.Width - size, area.Height);
		}

		private void DrawLegend(Graphics g, Rectangle rect)
		{
			if (rect.Width <= 0 || rect.Height <= 0)
				return;
			g.DrawRectangle(Pens.DimGray, rect);
			int line = Font.Height + 6;
			for (int s = 0; s < seriesNames.Length; s++)
			{
				int y = rect.Y + 6 + s * line;
				using (Brush brush = new SolidBrush(SeriesColors[s % SeriesColors.Length]))
					g.FillRectangle(brush, rect.X + 6, y + (line - 10) / 2, 10, 10);
				g.DrawString(seriesNames[s], Font, Brushes.Black,
					new RectangleF(rect.X + 20, y, rect.Width - 24, line));
			}
		}
	}
}
