// Stand-in for Infragistics (Infragistics.Win.UltraWinGrid): the grid's layout, bands, columns,
// rows and summaries, only as far as the SyriTia Inquiry screens use them.

using System;
using System.Collections.Generic;
using System.Data;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Imitates the UltraWinGrid object model with plain objects. A layout keeps a band list
	/// holding exactly one root band, which BandsSerializer.Add swaps out, and each band carries
	/// its columns, summaries and override settings. Rows and cells read values straight from
	/// DataRow objects. A summary's value comes from running its custom calculator over the rows.
	/// Adding a summary to a band already attached to a layout calls the grid's ShowSummaries.
	/// </summary>
	public enum AutoFitStyle
	{
		ResizeAllColumns
	}

	public enum ShowBandLabels
	{
		All,
		IntermediateBandsOnly,
		VisibleIfMultiBand,
		Never
	}

	public enum AllowAddNew
	{
		Yes,
		No,
		TemplateOnBottom
	}

	public enum CellClickAction
	{
		EditAndSelectText,
		RowSelect
	}

	public enum HeaderClickAction
	{
		SortSingle,
		SortMulti
	}

	public enum ViewStyleBand
	{
		OutlookGroupBy
	}

	public enum SummaryType
	{
		Custom
	}

	public enum SummaryPosition
	{
		UseSummaryPositionColumn,
		Left
	}

	public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);

	public class InitializeLayoutEventArgs : EventArgs
	{
		private UltraGridLayout layout;

		internal InitializeLayoutEventArgs(UltraGridLayout layout)
		{
			this.layout = layout;
		}

		public UltraGridLayout Layout
		{
			get { return layout; }
		}
	}

	public interface ICustomSummaryCalculator
	{
		void BeginCustomSummary(SummarySettings summarySettings, RowsCollection rows);

		void AggregateCustomSummary(SummarySettings summarySettings, UltraGridRow row);

		object EndCustomSummary(SummarySettings summarySettings, RowsCollection rows);
	}

	public class UltraGridLayout
	{
		private UltraGrid grid;
		private BandsCollection bands;
		private BandsSerializer bandsSerializer;
		private GroupByBox groupByBox = new GroupByBox();
		private UltraGridOverride over = new UltraGridOverride();

		internal UltraGridLayout(UltraGrid grid)
		{
			this.grid = grid;
			bands = new BandsCollection(this);
			bandsSerializer = new BandsSerializer(bands);
		}

		internal UltraGrid Grid
		{
			get { return grid; }
		}

		public Appearance Appearance { get; set; }

		public Appearance CaptionAppearance { get; set; }

		public AutoFitStyle AutoFitStyle { get; set; }

		public ViewStyleBand ViewStyleBand { get; set; }

		public BandsSerializer BandsSerializer
		{
			get { return bandsSerializer; }
		}

		public GroupByBox GroupByBox
		{
			get { return groupByBox; }
		}

		public UltraGridOverride Override
		{
			get { return over; }
		}

		public BandsCollection Bands
		{
			get { return bands; }
		}

		// The grid's element tree, built anew each time the grid lays itself out.
		public UIElement UIElement
		{
			get { return grid.RootElement; }
		}
	}

	public class GroupByBox
	{
		public Appearance Appearance { get; set; }

		public ShowBandLabels ShowBandLabels { get; set; }
	}

	// The tables shown here are flat: the layout has one band, the root band.
	public class BandsCollection
	{
		private UltraGridLayout layout;
		private List<UltraGridBand> list = new List<UltraGridBand>();

		internal BandsCollection(UltraGridLayout layout)
		{
			this.layout = layout;
			SetRoot(new UltraGridBand("", -1));
		}

		internal void SetRoot(UltraGridBand band)
		{
			band.Layout = layout;
			list.Clear();
			list.Add(band);
		}

		public UltraGridBand this[int index]
		{
			get { return list[index]; }
		}

		public int Count
		{
			get { return list.Count; }
		}
	}

	// The designer's band becomes the root band, so its settings (ColHeaderLines) hold for the bound table.
	public class BandsSerializer
	{
		private BandsCollection bands;

		internal BandsSerializer(BandsCollection bands)
		{
			this.bands = bands;
		}

		public void Add(UltraGridBand band)
		{
			bands.SetRoot(band);
		}
	}

	// Settings of the layout or of one band; a band's value wins where it is set.
	public class UltraGridOverride
	{
		private Appearance summaryFooterAppearance = new Appearance();
		private Appearance summaryFooterCaptionAppearance = new Appearance();

		public AllowAddNew AllowAddNew { get; set; }

		public DefaultableBoolean AllowDelete { get; set; }

		public DefaultableBoolean AllowUpdate { get; set; }

		public DefaultableBoolean RowSelectors { get; set; }

		public UIElementBorderStyle BorderStyleCell { get; set; }

		public UIElementBorderStyle BorderStyleRowSelector { get; set; }

		public UIElementBorderStyle BorderStyleRow { get; set; }

		public UIElementBorderStyle BorderStyleSummaryValue { get; set; }

		public CellClickAction CellClickAction { get; set; }

		public HeaderClickAction HeaderClickAction { get; set; }

		public Appearance HeaderAppearance { get; set; }

		public Appearance RowAlternateAppearance { get; set; }

		public Appearance RowAppearance { get; set; }

		public Appearance SummaryFooterAppearance
		{
			get { return summaryFooterAppearance; }
			set { summaryFooterAppearance = value; }
		}

		public Appearance SummaryFooterCaptionAppearance
		{
			get { return summaryFooterCaptionAppearance; }
		}

		public DefaultableBoolean SummaryFooterCaptionVisible { get; set; }
	}

	public class UltraGridBand
	{
		private ColumnsCollection columns = new ColumnsCollection();
		private SummarySettingsCollection summaries;
		private UltraGridOverride over = new UltraGridOverride();

		/// <summary>
		/// The key and parentIndex arguments are ignored in this stub, so a band has no key; the
		/// Infragistics UltraGridBand keeps the key it is given.
		/// </summary>
		public UltraGridBand(string key, int parentIndex)
		{
			summaries = new SummarySettingsCollection(this);
			ColHeaderLines = 1;
		}

		internal UltraGridLayout Layout { get; set; }

		public int ColHeaderLines { get; set; }

		public ColumnsCollection Columns
		{
			get { return columns; }
		}

		public SummarySettingsCollection Summaries
		{
			get { return summaries; }
		}

		public UltraGridOverride Override
		{
			get { return over; }
		}

		public string SummaryFooterCaption { get; set; }
	}

	// The columns of the bound table, in table order; keys are case-insensitive.
	public class ColumnsCollection
	{
		private List<UltraGridColumn> list = new List<UltraGridColumn>();

		internal List<UltraGridColumn> List
		{
			get { return list; }
		}

		public UltraGridColumn this[int index]
		{
			get { return list[index]; }
		}

		public UltraGridColumn this[string key]
		{
			get
			{
				foreach (UltraGridColumn column in list)
				{
					if (string.Equals(column.Key, key, StringComparison.OrdinalIgnoreCase))
						return column;
				}
				throw new ArgumentException("Key not found: " + key, "key");
			}
		}

		public int Count
		{
			get { return list.Count; }
		}
	}

	public class UltraGridColumn
	{
		private ColumnHeader header = new ColumnHeader();

		internal UltraGridColumn(DataColumn column)
		{
			Key = column.ColumnName;
			header.Caption = column.ColumnName;
		}

		internal string Key { get; private set; }

		public ColumnHeader Header
		{
			get { return header; }
		}

		public bool Hidden { get; set; }

		// A .NET format string for the cells' values, e.g. "dd/MM/yyyy HH:mm".
		public string Format { get; set; }
	}

	public class ColumnHeader
	{
		public string Caption { get; set; }
	}

	public class SummarySettingsCollection
	{
		private UltraGridBand band;
		private List<SummarySettings> list = new List<SummarySettings>();

		internal SummarySettingsCollection(UltraGridBand band)
		{
			this.band = band;
		}

		internal List<SummarySettings> List
		{
			get { return list; }
		}

		public int Count
		{
			get { return list.Count; }
		}

		/// <summary>
		/// This stub uses only the calculator and the position. The summary type, source column and
		/// position column are ignored, unlike Infragistics, which ties a summary to its source
		/// column and places it under the position column.
		/// </summary>
		public SummarySettings Add(SummaryType summaryType, ICustomSummaryCalculator customSummaryCalculator,
			UltraGridColumn sourceColumn, SummaryPosition summaryPosition, UltraGridColumn summaryPositionColumn)
		{
			SummarySettings settings = new SummarySettings(customSummaryCalculator);
			settings.SummaryPosition = summaryPosition;
			list.Add(settings);
			if (band.Layout != null)
				band.Layout.Grid.ShowSummaries();
			return settings;
		}
	}

	// One summary: its calculator, the value last calculated and how that value is shown.
	public class SummarySettings
	{
		private ICustomSummaryCalculator calculator;
		private Appearance appearance = new Appearance();
		private object value;

		internal SummarySettings(ICustomSummaryCalculator calculator)
		{
			this.calculator = calculator;
		}

		public SummaryPosition SummaryPosition { get; set; }

		public string DisplayFormat { get; set; }

		public Appearance Appearance
		{
			get { return appearance; }
		}

		internal string Text
		{
			get { return string.Format(DisplayFormat ?? "{0}", value); }
		}

		internal void Calculate(RowsCollection rows)
		{
			calculator.BeginCustomSummary(this, rows);
			foreach (UltraGridRow row in rows.List)
				calculator.AggregateCustomSummary(this, row);
			value = calculator.EndCustomSummary(this, rows);
		}
	}

	public class RowsCollection
	{
		private List<UltraGridRow> list = new List<UltraGridRow>();

		internal List<UltraGridRow> List
		{
			get { return list; }
		}
	}

	public class UltraGridRow
	{
		private CellsCollection cells;

		internal UltraGridRow(DataRow row)
		{
			cells = new CellsCollection(row);
		}

		public CellsCollection Cells
		{
			get { return cells; }
		}
	}

	// The cells of one row, hidden columns included; keys are case-insensitive.
	public class CellsCollection
	{
		private DataRow row;

		internal CellsCollection(DataRow row)
		{
			this.row = row;
		}

		public UltraGridCell this[string key]
		{
			get
			{
				DataColumn column = row.Table.Columns[key];
				if (column == null)
					throw new ArgumentException("Key not found: " + key, "key");
				return new UltraGridCell(row[column]);
			}
		}
	}

	public class UltraGridCell
	{
		private object value;

		internal UltraGridCell(object value)
		{
			this.value = value;
		}

		// The field as stored in the row: DBNull.Value for NULL.
		public object Value
		{
			get { return value; }
		}
	}
}
