// Part of a small replacement for the SourceGrid2 grid library, written from this program's callers.
using System;
using System.Windows.Forms;
using SourceGrid2.Cells;
using SourceGrid2.DataModels;

namespace SourceGrid2
{
	/// <summary>
	/// A cell position in a grid: row and column.
	/// </summary>
	public struct Position
	{
		/// <summary>
		/// The position that means "no cell" (row and column -1).
		/// </summary>
		public static readonly Position Empty = new Position(-1, -1);

		private readonly int _row;
		private readonly int _column;

		/// <summary>
		/// Creates a position.
		/// </summary>
		public Position(int row, int column)
		{
			_row = row;
			_column = column;
		}

		/// <summary>
		/// The row index.
		/// </summary>
		public int Row
		{
			get { return _row; }
		}

		/// <summary>
		/// The column index.
		/// </summary>
		public int Column
		{
			get { return _column; }
		}

		/// <summary>
		/// True when both positions have the same row and column.
		/// </summary>
		public static bool operator ==(Position a, Position b)
		{
			return a._row == b._row && a._column == b._column;
		}

		/// <summary>
		/// True when the positions differ.
		/// </summary>
		public static bool operator !=(Position a, Position b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Compares with another position.
		/// </summary>
		public override bool Equals(object obj)
		{
			return obj is Position && (Position)obj == this;
		}

		/// <summary>
		/// Hash of row and column.
		/// </summary>
		public override int GetHashCode()
		{
			return (_row * 397) ^ _column;
		}
	}

	/// <summary>
	/// A rectangular block of cells from Start to End.
	/// </summary>
	public struct Range
	{
		private readonly Position _start;
		private readonly Position _end;

		internal Range(Position start, Position end)
		{
			_start = start;
			_end = end;
		}

		internal static Range EmptyRange
		{
			get { return new Range(Position.Empty, Position.Empty); }
		}

		/// <summary>
		/// The top-left position.
		/// </summary>
		public Position Start
		{
			get { return _start; }
		}

		/// <summary>
		/// The bottom-right position.
		/// </summary>
		public Position End
		{
			get { return _end; }
		}

		/// <summary>
		/// The number of rows covered; 0 for an empty range.
		/// </summary>
		public int RowsCount
		{
			get
			{
				if (_start.Row < 0 || _end.Row < _start.Row)
				{
					return 0;
				}
				return _end.Row - _start.Row + 1;
			}
		}
	}

	/// <summary>
	/// Event data holding a position and the cell there.
	/// </summary>
	public class PositionEventArgs : EventArgs
	{
		private readonly Position _position;
		private ICellVirtual _cell;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		public PositionEventArgs(Position position, ICellVirtual cell)
		{
			_position = position;
			_cell = cell;
		}

		/// <summary>
		/// The grid position.
		/// </summary>
		public Position Position
		{
			get { return _position; }
		}

		/// <summary>
		/// The cell; a GettingCell handler sets it.
		/// </summary>
		public ICellVirtual Cell
		{
			get { return _cell; }
			set { _cell = value; }
		}
	}

	/// <summary>
	/// Event data for the start and end of an edit.
	/// </summary>
	public class PositionCancelEventArgs : EventArgs
	{
		private readonly Position _position;
		private readonly ICellVirtual _cell;

		internal PositionCancelEventArgs(Position position, ICellVirtual cell)
		{
			_position = position;
			_cell = cell;
		}

		/// <summary>
		/// The grid position of the edited cell.
		/// </summary>
		public Position Position
		{
			get { return _position; }
		}

		/// <summary>
		/// The edited cell.
		/// </summary>
		public ICellVirtual Cell
		{
			get { return _cell; }
		}

		/// <summary>
		/// Set by the CellVirtual base handler: the edit may go ahead.
		/// </summary>
		internal bool Accepted { get; set; }
	}

	/// <summary>
	/// Event data for a key pressed on a cell.
	/// </summary>
	public class PositionKeyEventArgs : PositionEventArgs
	{
		private readonly KeyEventArgs _keyEventArgs;

		internal PositionKeyEventArgs(Position position, ICellVirtual cell, KeyEventArgs keyEventArgs, GridVirtual grid)
			: base(position, cell)
		{
			_keyEventArgs = keyEventArgs;
			SourceGrid = grid;
		}

		/// <summary>
		/// The WinForms key data.
		/// </summary>
		public KeyEventArgs KeyEventArgs
		{
			get { return _keyEventArgs; }
		}

		/// <summary>
		/// The grid the key was pressed in.
		/// </summary>
		internal GridVirtual SourceGrid { get; private set; }
	}

	/// <summary>
	/// Event data for a selection change.
	/// </summary>
	public class SelectionChangeEventArgs : EventArgs
	{
		private readonly Range _range;

		internal SelectionChangeEventArgs(Range range)
		{
			_range = range;
		}

		/// <summary>
		/// The bounding range of the selection after the change (RowsCount 0 when empty).
		/// </summary>
		public Range Range
		{
			get { return _range; }
		}
	}

	/// <summary>
	/// Handler for events that carry a position.
	/// </summary>
	public delegate void PositionEventHandler(object sender, PositionEventArgs e);

	/// <summary>
	/// Handler for the selection change event.
	/// </summary>
	public delegate void SelectionChangeEventHandler(object sender, SelectionChangeEventArgs e);

	/// <summary>
	/// The sort state of a column header.
	/// </summary>
	public struct SortStatus
	{
		/// <summary>
		/// Creates a sort state (the grid does not sort).
		/// </summary>
		public SortStatus(GridSortMode mode, bool enableSort)
		{
		}
	}

	/// <summary>
	/// Sort direction of a column.
	/// </summary>
	public enum GridSortMode
	{
		/// <summary>Not sorted.</summary>
		None = 0
	}

	/// <summary>
	/// Whether the user may resize a cell with the mouse.
	/// </summary>
	public enum CellResizeMode
	{
		/// <summary>No resizing.</summary>
		None = 0,
		/// <summary>The column width (and row height) may be dragged.</summary>
		Both = 1
	}

	/// <summary>
	/// Context menu style of the grid (stored only).
	/// </summary>
	public enum ContextMenuStyle
	{
		/// <summary>No built-in menu.</summary>
		None = 0
	}

	/// <summary>
	/// Focus style of the grid (stored only).
	/// </summary>
	public enum FocusStyle
	{
		/// <summary>No special focus behaviour.</summary>
		None = 0
	}

	/// <summary>
	/// Keys the grid handles itself (stored only).
	/// </summary>
	[Flags]
	public enum GridSpecialKeys
	{
	}

	/// <summary>
	/// How a column's width is set by AutoSizeView and StretchColumnsToFitWidth.
	/// </summary>
	public enum AutoSizeMode
	{
		/// <summary>The width stays as set.</summary>
		None = 0,
		/// <summary>The width follows the content and stretches.</summary>
		Default = 1
	}

	/// <summary>
	/// How rows are selected.
	/// </summary>
	public enum GridSelectionMode
	{
		/// <summary>Whole rows are selected.</summary>
		Row = 0
	}

	/// <summary>
	/// What opens a cell's editor.
	/// </summary>
	[Flags]
	public enum EditableMode
	{
		/// <summary>Never.</summary>
		None = 0,
		/// <summary>A double click on the cell.</summary>
		DoubleClick = 1,
		/// <summary>The F2 key.</summary>
		F2Key = 2,
		/// <summary>A single click on the cell.</summary>
		SingleClick = 4,
		/// <summary>The cell receiving the focus by click or keys.</summary>
		Focus = 8
	}

	/// <summary>
	/// Helper functions.
	/// </summary>
	public static class Utility
	{
		/// <summary>
		/// Creates a text editor data model for the given value type.
		/// </summary>
		public static DataModelBase CreateDataModel(Type type)
		{
			return new EditorTextBox(type);
		}
	}
}
