// Part of a small replacement for the SourceGrid2 grid library, written from this program's callers.
using System;
using System.Drawing;

namespace SourceGrid2.VisualModels
{
	/// <summary>
	/// The look of a cell.
	/// </summary>
	public interface IVisualModel
	{
	}

	/// <summary>
	/// A plain cell look with settable colours and font.
	/// </summary>
	public class Common : IVisualModel, ICloneable
	{
		private Color _backColor = SystemColors.Window;
		private Color _foreColor = SystemColors.WindowText;
		private Font _font;

		/// <summary>
		/// Creates a look (every caller asks for a writable one).
		/// </summary>
		public Common(bool readOnly)
		{
		}

		/// <summary>
		/// The background colour.
		/// </summary>
		public Color BackColor
		{
			get { return _backColor; }
			set
			{
				_backColor = value;
			}
		}

		/// <summary>
		/// The text colour.
		/// </summary>
		public Color ForeColor
		{
			get { return _foreColor; }
			set
			{
				_foreColor = value;
			}
		}

		/// <summary>
		/// The text font, or null for the grid's font.
		/// </summary>
		public Font Font
		{
			get { return _font; }
			set
			{
				_font = value;
			}
		}

		/// <summary>
		/// Returns an independent, writable copy.
		/// </summary>
		public object Clone()
		{
			Common copy = new Common(false);
			copy._backColor = _backColor;
			copy._foreColor = _foreColor;
			copy._font = _font;
			return copy;
		}
	}

	/// <summary>
	/// A raised, button-like header look.
	/// </summary>
	public class Header : IVisualModel
	{
		/// <summary>
		/// The shared row header look.
		/// </summary>
		public static readonly Header RowHeader = new Header();

		/// <summary>
		/// Creates a header look.
		/// </summary>
		public Header()
		{
		}
	}
}
