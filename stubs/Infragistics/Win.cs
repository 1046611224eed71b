// Stand-in for Infragistics (Infragistics.Win): only what the SyriTia Inquiry screens use.

using System;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win
{
	// In the enums below the value 0 means "not set", so that an override set on a band
	// wins over the layout only where it is set.
	public enum DefaultableBoolean
	{
		True = 1,
		False = 2
	}

	public enum UIElementBorderStyle
	{
		None = 1,
		Solid = 2
	}

	public enum HAlign
	{
		Center = 1
	}

	public class FontData
	{
		public DefaultableBoolean Bold { get; set; }
	}

	// Colours and alignment of a grid part; Color.Empty means "not set".
	public class Appearance
	{
		private FontData fontData = new FontData();

		public Appearance()
		{
		}

		public Color BackColor { get; set; }

		public Color ForeColor { get; set; }

		public FontData FontData
		{
			get { return fontData; }
		}

		public HAlign TextHAlign { get; set; }
	}

	// A rectangle of a control that the control builds, with the object it shows (its context).
	public class UIElement
	{
		private UIElement parent;
		private object context;
		private List<UIElement> childElements = new List<UIElement>();

		internal UIElement(UIElement parent, Rectangle rect, object context)
		{
			this.parent = parent;
			this.context = context;
			Rect = rect;
		}

		public Rectangle Rect { get; set; }

		public List<UIElement> ChildElements
		{
			get { return childElements; }
		}

		// The innermost element under the point; this element when no child holds it.
		public virtual UIElement ElementFromPoint(Point point)
		{
			for (int i = childElements.Count - 1; i >= 0; i--)
			{
				if (childElements[i].Rect.Contains(point))
					return childElements[i].ElementFromPoint(point);
			}
			return this;
		}

		// The context of this element or of the nearest parent that is of the given type.
		public object GetContext(Type type)
		{
			if (context != null && type.IsInstanceOfType(context))
				return context;
			return parent == null ? null : parent.GetContext(type);
		}
	}

	// Called by a control each time it builds the child elements of an element.
	// BeforeCreateChildElements returning true means the control adds no children of its own.
	public interface IUIElementCreationFilter
	{
		bool BeforeCreateChildElements(UIElement parent);

		void AfterCreateChildElements(UIElement parent);
	}
}
