// Part of a small replacement for the SourceGrid2 grid library, written from this program's callers.
using System;
using SourceGrid2.Cells;
using SourceGrid2.Cells.Virtual;

namespace SourceGrid2
{
	/// <summary>
	/// A grid that stores its own cells; a cell may span several columns.
	/// </summary>
	public class Grid : GridVirtual
	{
		private ICell[,] _cells = new ICell[0, 0];
		private bool _customSort;

		/// <summary>
		/// Creates an empty grid.
		/// </summary>
		public Grid()
		{
		}

		/// <summary>
		/// The number of rows; setting it resizes the grid.
		/// </summary>
		public new int RowsCount
		{
			get { return base.RowsCount; }
			set { Redim(value, ColumnsCount); }
		}

		/// <summary>
		/// The number of columns; setting it resizes the grid.
		/// </summary>
		public new int ColumnsCount
		{
			get { return base.ColumnsCount; }
			set { Redim(RowsCount, value); }
		}

		/// <summary>
		/// Custom sorting (stored only).
		/// </summary>
		public bool CustomSort
		{
			get { return _customSort; }
			set { _customSort = value; }
		}

		/// <summary>
		/// The cell stored at the position; setting one also binds it to this grid.
		/// </summary>
		public ICell this[int row, int column]
		{
			get { return _cells[row, column]; }
			set
			{
				if (EditPosition == new Position(row, column))
				{
					EndEditInternal(false);
				}
				_cells[row, column] = value;
				CellVirtual cell = value as CellVirtual;
				if (cell != null)
				{
					cell.BindToGrid(this);
				}
				InvalidateCells();
			}
		}

		/// <summary>
		/// Sets the number of rows and columns, keeping the cells that still fit.
		/// </summary>
		public override void Redim(int rowsCount, int columnsCount)
		{
			rowsCount = Math.Max(0, rowsCount);
			columnsCount = Math.Max(0, columnsCount);
			ICell[,] cells = new ICell[rowsCount, columnsCount];
			int keepRows = Math.Min(rowsCount, _cells.GetLength(0));
			int keepColumns = Math.Min(columnsCount, _cells.GetLength(1));
			for (int row = 0; row < keepRows; row++)
			{
				for (int column = 0; column < keepColumns; column++)
				{
					cells[row, column] = _cells[row, column];
				}
			}
			_cells = cells;
			base.Redim(rowsCount, columnsCount);
		}

		/// <summary>
		/// The cell at the position, or the cell whose ColumnSpan covers it.
		/// </summary>
		public override ICellVirtual GetCell(int row, int column)
		{
			int start;
			int span;
			return ResolveCell(row, column, out start, out span);
		}

		internal override ICellVirtual ResolveCell(int row, int column, out int startColumn, out int span)
		{
			startColumn = column;
			span = 1;
			if (row < 0 || column < 0 || row >= _cells.GetLength(0) || column >= _cells.GetLength(1))
			{
				return null;
			}
			for (int c = column; c >= 0; c--)
			{
				ICell cell = _cells[row, c];
				if (cell == null)
				{
					continue;
				}
				int cellSpan = Math.Max(1, cell.ColumnSpan);
				if (c + cellSpan > column)
				{
					startColumn = c;
					span = Math.Min(cellSpan, _cells.GetLength(1) - c);
					return cell;
				}
				return null;
			}
			return null;
		}
	}
}
