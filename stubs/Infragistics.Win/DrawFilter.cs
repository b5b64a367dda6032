// Stand-in for the Infragistics WinForms draw-filter pipeline (Infragistics.Win): the filter
// interface, its phases and parameters, and the cell elements a grid filter looks at. The grid
// stand-in calls a filter while it paints each cell (see UltraWinGrid.Queue.cs).
using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>Phases of drawing an element that a draw filter can take over.</summary>
	[Flags]
	public enum DrawPhase
	{
		None = 0,
		BeforeDrawElement = 1,
		AfterDrawElement = 2,
		BeforeDrawBackColor = 4,
		AfterDrawBackColor = 8,
		BeforeDrawImageBackground = 16,
		AfterDrawImageBackground = 32,
		BeforeDrawBorders = 64,
		AfterDrawBorders = 128,
		BeforeDrawImage = 256,
		AfterDrawImage = 512,
		BeforeDrawForeground = 1024,
		AfterDrawForeground = 2048,
		BeforeDrawFocus = 4096,
		AfterDrawFocus = 8192,
	}

	/// <summary>What a draw filter gets: the element and the surface it is drawn on.</summary>
	public struct UIElementDrawParams
	{
		/// <summary>Creates the parameters.</summary>
		public UIElementDrawParams(UIElement element, Graphics graphics)
		{
			Element = element;
			Graphics = graphics;
		}

		/// <summary>The element being drawn.</summary>
		public UIElement Element { get; private set; }
		/// <summary>The surface.</summary>
		public Graphics Graphics { get; private set; }
	}

	/// <summary>Takes over phases of drawing a control's elements.</summary>
	public interface IUIElementDrawFilter
	{
		/// <summary>Draws the phase; true means the default drawing of this phase is skipped.</summary>
		bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);
		/// <summary>The phases this filter wants for the element.</summary>
		DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);
	}

	public partial class UIElement
	{
		/// <summary>The nearest containing element (or this one) of <paramref name="type"/>, or null.</summary>
		public UIElement GetAncestor(Type type)
		{
			for (UIElement el = this; el != null; el = el.Parent)
			{
				if (type.IsInstanceOfType(el)) { return el; }
			}
			return null;
		}
	}

	/// <summary>The text editor part of a cell.</summary>
	public class EditorWithTextUIElement : UIElement
	{
		/// <summary>Creates the element under <paramref name="parent"/> covering <paramref name="rect"/>.</summary>
		public EditorWithTextUIElement(UIElement parent, Rectangle rect) : base(parent)
		{
			Rect = rect;
		}

		/// <summary>The area inside the element's borders.</summary>
		public Rectangle RectInsideBorders
		{
			get { return new Rectangle(Rect.Left + 1, Rect.Top + 1, Math.Max(Rect.Width - 2, 0), Math.Max(Rect.Height - 2, 0)); }
		}
	}
}

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>The element of one grid cell.</summary>
	public class CellUIElement : UIElement
	{
		/// <summary>Creates the element of <paramref name="cell"/>.</summary>
		public CellUIElement(UIElement parent, UltraGridCell cell, Rectangle rect) : base(parent, cell, cell.Row, cell.Column)
		{
			Cell = cell;
			Rect = rect;
		}

		/// <summary>The cell.</summary>
		public UltraGridCell Cell { get; private set; }
	}
}
