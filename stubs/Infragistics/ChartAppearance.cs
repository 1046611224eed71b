// Stand-in for Infragistics (UltraChart settings): the chart's appearance objects and style enums,
// only as far as the SyriTia Inquiry screens use them.

using System;
using System.Drawing;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Shared.Styles
{
	public enum AxisItemLabelFormat
	{
		None,
		ItemLabel,
		DataValue
	}

	public enum TextOrientation
	{
		Horizontal,
		VerticalLeftFacing
	}

	public enum LegendLocation
	{
		Right
	}
}

namespace Infragistics.UltraChart.Resources.Appearance
{
	public class ChartGridAppearance
	{
		private AxisAppearance x = new AxisAppearance();
		private AxisAppearance x2 = new AxisAppearance();
		private AxisAppearance y = new AxisAppearance();
		private AxisAppearance y2 = new AxisAppearance();
		private AxisAppearance z = new AxisAppearance();
		private AxisAppearance z2 = new AxisAppearance();

		public AxisAppearance X
		{
			get { return x; }
		}

		public AxisAppearance X2
		{
			get { return x2; }
		}

		public AxisAppearance Y
		{
			get { return y; }
		}

		public AxisAppearance Y2
		{
			get { return y2; }
		}

		public AxisAppearance Z
		{
			get { return z; }
		}

		public AxisAppearance Z2
		{
			get { return z2; }
		}
	}

	public class AxisAppearance
	{
		private AxisLabelAppearance labels = new AxisLabelAppearance();
		private ScrollScaleAppearance scrollScale = new ScrollScaleAppearance();

		public AxisLabelAppearance Labels
		{
			get { return labels; }
		}

		public ScrollScaleAppearance ScrollScale
		{
			get { return scrollScale; }
		}

		public double TickmarkInterval { get; set; }
	}

	public class AxisLabelAppearance
	{
		public bool Flip { get; set; }

		public StringAlignment HorizontalAlign { get; set; }

		public StringAlignment VerticalAlign { get; set; }

		public AxisItemLabelFormat ItemFormat { get; set; }

		public string ItemFormatString { get; set; }

		public TextOrientation Orientation { get; set; }

		public int OrientationAngle { get; set; }

		public string SeriesFormatString { get; set; }
	}

	public class ScrollScaleAppearance
	{
		public int Height { get; set; }

		public int Width { get; set; }

		public bool Visible { get; set; }
	}

	// A title at one edge of the chart; Font null means the chart's font.
	public class TitleAppearance
	{
		public string Text { get; set; }

		public bool WrapText { get; set; }

		public StringAlignment HorizontalAlign { get; set; }

		public StringAlignment VerticalAlign { get; set; }

		public Font Font { get; set; }
	}

	// The legend takes SpanPercentage of the chart's width at its Location; Margins are in pixels.
	public class LegendAppearance
	{
		private LegendMargins margins = new LegendMargins();

		internal LegendAppearance()
		{
			SpanPercentage = 25;
		}

		public LegendLocation Location { get; set; }

		public LegendMargins Margins
		{
			get { return margins; }
		}

		public int SpanPercentage { get; set; }
	}

	public class LegendMargins
	{
		public int Left { get; set; }

		public int Right { get; set; }

		public int Top { get; set; }

		public int Bottom { get; set; }
	}

	// The chart's data. DataBind draws DataSource; ZeroAligned, MinValue and MaxValue are only kept
	// (the axis runs from 0 to the largest value).
	public class DataAppearance
	{
		private Action<object> bind;

		internal DataAppearance(Action<object> bind)
		{
			this.bind = bind;
		}

		public bool ZeroAligned { get; set; }

		public double MinValue { get; set; }

		public double MaxValue { get; set; }

		public object DataSource { get; set; }

		public void DataBind()
		{
			bind(DataSource);
		}
	}
}

// GenSummaryInq imports these namespaces; a namespace of a library exists only through a type in it.
namespace Infragistics.UltraChart.Core
{
	internal static class NamespaceMarker
	{
	}
}

namespace Infragistics.UltraChart.Core.Events
{
	internal static class NamespaceMarker
	{
	}
}

namespace Infragistics.UltraChart.Shared.Events
{
	internal static class NamespaceMarker
	{
	}
}
