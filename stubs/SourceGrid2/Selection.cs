// Part of a small replacement for the SourceGrid2 grid library, written from this program's callers.
using System.Collections.Generic;

namespace SourceGrid2
{
	/// <summary>
	/// The selected rows of a grid.
	/// </summary>
	public class Selection
	{
		private readonly GridVirtual _grid;
		private readonly SortedSet<int> _rows = new SortedSet<int>();
		private GridSelectionMode _selectionMode = GridSelectionMode.Row;
		private bool _enableMultiSelection = true;

		internal Selection(GridVirtual grid)
		{
			_grid = grid;
		}

		/// <summary>
		/// Raised after every change, with the bounding range of the new selection.
		/// </summary>
		public event SelectionChangeEventHandler SelectionChange;

		/// <summary>
		/// How cells are selected (whole rows).
		/// </summary>
		public GridSelectionMode SelectionMode
		{
			get { return _selectionMode; }
			set { _selectionMode = value; }
		}

		/// <summary>
		/// Whether more than one row may be selected (default true).
		/// </summary>
		public bool EnableMultiSelection
		{
			get { return _enableMultiSelection; }
			set { _enableMultiSelection = value; }
		}

		/// <summary>
		/// The selected rows in ascending index order.
		/// </summary>
		public RowInfo[] SelectedRows
		{
			get
			{
				List<RowInfo> rows = new List<RowInfo>();
				foreach (int row in _rows)
				{
					rows.Add(new RowInfo(_grid, row));
				}
				return rows.ToArray();
			}
		}

		/// <summary>
		/// The number of selected rows.
		/// </summary>
		public int Count
		{
			get { return _rows.Count; }
		}

		/// <summary>
		/// The bounding range of the selected rows; Start.Row and End.Row are -1 when empty.
		/// </summary>
		public Range GetRange()
		{
			if (_rows.Count == 0)
			{
				return Range.EmptyRange;
			}
			int lastColumn = System.Math.Max(0, _grid.ColumnsCount - 1);
			return new Range(new Position(_rows.Min, 0), new Position(_rows.Max, lastColumn));
		}

		/// <summary>
		/// Empties the selection.
		/// </summary>
		public void Clear()
		{
			if (_rows.Count > 0)
			{
				_rows.Clear();
				Changed();
			}
		}

		internal bool Contains(int row)
		{
			return _rows.Contains(row);
		}

		internal void SetRow(int row, bool selected)
		{
			if (selected)
			{
				if (_rows.Contains(row))
				{
					return;
				}
				if (!_enableMultiSelection)
				{
					_rows.Clear();
				}
				_rows.Add(row);
			}
			else if (!_rows.Remove(row))
			{
				return;
			}
			Changed();
		}

		internal void SelectOnly(int row)
		{
			if (_rows.Count == 1 && _rows.Contains(row))
			{
				return;
			}
			_rows.Clear();
			_rows.Add(row);
			Changed();
		}

		internal void SelectRange(int fromRow, int toRow)
		{
			int first = System.Math.Min(fromRow, toRow);
			int last = System.Math.Max(fromRow, toRow);
			_rows.Clear();
			for (int row = first; row <= last; row++)
			{
				_rows.Add(row);
			}
			Changed();
		}

		internal void Trim(int rowsCount)
		{
			if (_rows.RemoveWhere(row => row >= rowsCount) > 0)
			{
				Changed();
			}
		}

		private void Changed()
		{
			_grid.InvalidateCells();
			SelectionChangeEventHandler handler = SelectionChange;
			if (handler != null)
			{
				handler(_grid, new SelectionChangeEventArgs(GetRange()));
			}
		}
	}

	/// <summary>
	/// A row of a grid.
	/// </summary>
	public class RowInfo
	{
		private readonly GridVirtual _grid;
		private readonly int _index;

		internal RowInfo(GridVirtual grid, int index)
		{
			_grid = grid;
			_index = index;
		}

		/// <summary>
		/// The row index.
		/// </summary>
		public int Index
		{
			get { return _index; }
		}

		/// <summary>
		/// Whether the row is selected; setting it adds or removes the row.
		/// </summary>
		public bool Select
		{
			get { return _grid.Selection.Contains(_index); }
			set { _grid.Selection.SetRow(_index, value); }
		}

		/// <summary>
		/// Moves the focus cell into this row and scrolls it into view.
		/// </summary>
		public bool Focus()
		{
			return _grid.FocusRowInternal(_index);
		}
	}

	/// <summary>
	/// The rows of a grid.
	/// </summary>
	public class RowInfoCollection
	{
		private readonly GridVirtual _grid;

		internal RowInfoCollection(GridVirtual grid)
		{
			_grid = grid;
		}

		/// <summary>
		/// The row at the index.
		/// </summary>
		public RowInfo this[int index]
		{
			get
			{
				if (index < 0 || index >= _grid.RowsCount)
				{
					throw new System.ArgumentOutOfRangeException("index");
				}
				return new RowInfo(_grid, index);
			}
		}
	}

	/// <summary>
	/// A column of a grid.
	/// </summary>
	public class ColumnInfo
	{
		private readonly GridVirtual _grid;
		private int _width = GridVirtual.DefaultColumnWidth;
		private AutoSizeMode _autoSizeMode = AutoSizeMode.Default;

		internal ColumnInfo(GridVirtual grid)
		{
			_grid = grid;
		}

		/// <summary>
		/// The width in pixels.
		/// </summary>
		public int Width
		{
			get { return _width; }
			set
			{
				int width = System.Math.Max(0, value);
				if (width != _width)
				{
					_width = width;
					_grid.LayoutChanged();
				}
			}
		}

		internal void SetWidthSilently(int width)
		{
			_width = System.Math.Max(0, width);
		}

		/// <summary>
		/// Whether AutoSizeView and StretchColumnsToFitWidth may change the width.
		/// </summary>
		public AutoSizeMode AutoSizeMode
		{
			get { return _autoSizeMode; }
			set { _autoSizeMode = value; }
		}
	}

	/// <summary>
	/// The columns of a grid.
	/// </summary>
	public class ColumnInfoCollection
	{
		private readonly List<ColumnInfo> _columns;

		internal ColumnInfoCollection(List<ColumnInfo> columns)
		{
			_columns = columns;
		}

		/// <summary>
		/// The column at the index.
		/// </summary>
		public ColumnInfo this[int index]
		{
			get { return _columns[index]; }
		}
	}
}
