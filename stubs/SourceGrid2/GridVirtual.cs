// Part of a small replacement for the SourceGrid2 grid library, written from this program's callers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid2.Cells;
using SourceGrid2.Cells.Virtual;
using SourceGrid2.DataModels;

namespace SourceGrid2
{
	/// <summary>
	/// A grid control that gets its cells from the GettingCell event and paints them itself.
	/// </summary>
	public class GridVirtual : Panel
	{
		/// <summary>
		/// Every row is painted, hit-tested and scrolled at this one fixed height of 20 pixels.
		/// SourceGrid2 instead lets each row have its own height.
		/// </summary>
		internal const int RowHeight = 20;
		internal const int DefaultColumnWidth = 100;
		private const int ResizeMargin = 3;
		private const int MinimumColumnWidth = 8;
		private const int AutoSizeSampleRows = 30;
		private const int WheelRows = 3;
		private const int ComboGlyphWidth = 14;

		private static readonly Color GridLineColor = Color.FromArgb(216, 216, 216);
		private static readonly Color FocusLineColor = Color.FromArgb(40, 40, 40);
		private static readonly Dictionary<ContentAlignment, StringFormat> Formats = new Dictionary<ContentAlignment, StringFormat>();

		private readonly List<ColumnInfo> _columns = new List<ColumnInfo>();
		private readonly ColumnInfoCollection _columnCollection;
		private readonly RowInfoCollection _rowCollection;
		private readonly Selection _selection;
		private readonly ScrollBar _vScroll;
		private readonly ScrollBar _hScroll;

		private int _rowsCount;
		private int _fixedRows;
		private int _fixedColumns;
		private Position _focusPos = Position.Empty;
		private int _anchorRow = -1;

		private bool _autoScroll = true;
		private bool _redraw = true;
		private bool _vShown;
		private bool _hShown;
		private bool _updatingScroll;
		private int _topRow;
		private int _maxTopRow;
		private int _scrollX;
		private int _maxScrollX;

		private Position _mouseDownPos = Position.Empty;
		private bool _mouseDownDouble;
		private int _lastPressTime;
		private Point _lastPressPoint;
		private int _resizeColumn = -1;
		private int _resizeStartX;
		private int _resizeStartWidth;

		private CellVirtual _editCell;
		private Position _editPos = Position.Empty;
		private DataModelBase _editor;
		private Control _editControl;
		private bool _editClosing;

		private Font _linkFont;
		private Font _linkFontBase;

		private int _autoSizeMinHeight = 10;
		private int _autoSizeMinWidth = 10;
		private bool _autoStretchColumnsToFitWidth;
		private bool _autoStretchRowsToFitHeight;
		private ContextMenuStyle _contextMenuStyle;
		private FocusStyle _focusStyle;
		private bool _gridToolTipActive = true;
		private GridSpecialKeys _specialKeys = (GridSpecialKeys)511;

		/// <summary>
		/// Creates an empty grid.
		/// </summary>
		public GridVirtual()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			TabStop = true;
			BackColor = SystemColors.Window;
			_selection = new Selection(this);
			_rowCollection = new RowInfoCollection(this);
			_columnCollection = new ColumnInfoCollection(_columns);
			_vScroll = new GridVScrollBar();
			_hScroll = new GridHScrollBar();
			_vScroll.Visible = false;
			_hScroll.Visible = false;
			_vScroll.ValueChanged += ScrollBarValueChanged;
			_hScroll.ValueChanged += ScrollBarValueChanged;
			Controls.Add(_vScroll);
			Controls.Add(_hScroll);
		}

		/// <summary>
		/// Raised to ask for the cell at a position; the handler sets e.Cell.
		/// </summary>
		public event PositionEventHandler GettingCell;

		#region Rows, columns and cells

		/// <summary>
		/// The number of rows.
		/// </summary>
		public int RowsCount
		{
			get { return _rowsCount; }
		}

		/// <summary>
		/// The number of columns.
		/// </summary>
		public int ColumnsCount
		{
			get { return _columns.Count; }
		}

		/// <summary>
		/// The number of header rows at the top that do not scroll.
		/// </summary>
		public int FixedRows
		{
			get { return _fixedRows; }
			set
			{
				_fixedRows = Math.Max(0, value);
				LayoutChanged();
			}
		}

		/// <summary>
		/// The number of columns at the left that do not scroll.
		/// </summary>
		public int FixedColumns
		{
			get { return _fixedColumns; }
			set
			{
				_fixedColumns = Math.Max(0, value);
				LayoutChanged();
			}
		}

		/// <summary>
		/// The rows.
		/// </summary>
		public RowInfoCollection Rows
		{
			get { return _rowCollection; }
		}

		/// <summary>
		/// The columns.
		/// </summary>
		public ColumnInfoCollection Columns
		{
			get { return _columnCollection; }
		}

		/// <summary>
		/// The selected rows.
		/// </summary>
		public Selection Selection
		{
			get { return _selection; }
		}

		/// <summary>
		/// The row of the focus cell, or null when no cell has the focus.
		/// </summary>
		public RowInfo FocusRow
		{
			get
			{
				if (_focusPos.Row < 0 || _focusPos.Row >= _rowsCount)
				{
					return null;
				}
				return new RowInfo(this, _focusPos.Row);
			}
		}

		/// <summary>
		/// The position of the focus cell, or Position.Empty.
		/// </summary>
		public Position FocusCellPosition
		{
			get { return _focusPos; }
		}

		/// <summary>
		/// The range of all cells.
		/// </summary>
		public Range CompleteRange
		{
			get
			{
				if (_rowsCount == 0 || _columns.Count == 0)
				{
					return Range.EmptyRange;
				}
				return new Range(new Position(0, 0), new Position(_rowsCount - 1, _columns.Count - 1));
			}
		}

		/// <summary>
		/// Sets the number of rows and columns.
		/// </summary>
		public virtual void Redim(int rowsCount, int columnsCount)
		{
			rowsCount = Math.Max(0, rowsCount);
			columnsCount = Math.Max(0, columnsCount);
			if (_editControl != null && (_editPos.Row >= rowsCount || _editPos.Column >= columnsCount))
			{
				EndEditInternal(false);
			}
			_rowsCount = rowsCount;
			while (_columns.Count < columnsCount)
			{
				_columns.Add(new ColumnInfo(this));
			}
			if (_columns.Count > columnsCount)
			{
				_columns.RemoveRange(columnsCount, _columns.Count - columnsCount);
			}
			if (_focusPos.Row >= rowsCount || _focusPos.Column >= columnsCount)
			{
				_focusPos = Position.Empty;
			}
			if (_anchorRow >= rowsCount)
			{
				_anchorRow = -1;
			}
			_selection.Trim(rowsCount);
			LayoutChanged();
		}

		/// <summary>
		/// The cell at a position, asked for through GettingCell.
		/// </summary>
		public virtual ICellVirtual GetCell(int row, int column)
		{
			if (row < 0 || column < 0 || row >= _rowsCount || column >= _columns.Count)
			{
				return null;
			}
			PositionEventArgs e = new PositionEventArgs(new Position(row, column), null);
			PositionEventHandler handler = GettingCell;
			if (handler != null)
			{
				handler(this, e);
			}
			return e.Cell;
		}

		/// <summary>
		/// The cell covering a position, with the column it starts at and how many it covers.
		/// </summary>
		internal virtual ICellVirtual ResolveCell(int row, int column, out int startColumn, out int span)
		{
			startColumn = column;
			span = 1;
			return GetCell(row, column);
		}

		#endregion

		#region Painting control

		/// <summary>
		/// False suspends painting until it is set true again.
		/// </summary>
		public bool Redraw
		{
			get { return _redraw; }
			set
			{
				_redraw = value;
				if (value)
				{
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Repaints the cells of the range (their values are read again).
		/// </summary>
		public void InvalidateRange(Range range)
		{
			// The range argument is ignored. The whole control is invalidated, and only while
			// Redraw is true. SourceGrid2 invalidates just the area of the given range.
			InvalidateCells();
		}

		/// <summary>
		/// Shows scrollbars when the cells do not fit (default true).
		/// </summary>
		public new bool AutoScroll
		{
			get { return _autoScroll; }
			set
			{
				_autoScroll = value;
				LayoutChanged();
			}
		}

		#endregion

		#region Column sizing

		/// <summary>
		/// Sizes the columns whose AutoSizeMode is not None to their content (header rows and
		/// a sample of the data rows).
		/// </summary>
		public void AutoSizeView(bool useAllColumns)
		{
			for (int column = 0; column < _columns.Count; column++)
			{
				if (_columns[column].AutoSizeMode == SourceGrid2.AutoSizeMode.None)
				{
					continue;
				}
				int width = _autoSizeMinWidth;
				int lastRow = Math.Min(_rowsCount - 1, _fixedRows + AutoSizeSampleRows - 1);
				for (int row = 0; row <= lastRow; row++)
				{
					int start;
					int span;
					ICellVirtual cell = ResolveCell(row, column, out start, out span);
					if (cell == null || start != column || span != 1)
					{
						continue;
					}
					string text = cell.GetDisplayText(new Position(row, column)) ?? string.Empty;
					Font font = CellFont(cell as CellVirtual);
					int textWidth = TextRenderer.MeasureText(text, font).Width + 10;
					width = Math.Max(width, textWidth);
				}
				_columns[column].SetWidthSilently(width);
			}
			LayoutChanged();
		}

		/// <summary>
		/// Widens the columns whose AutoSizeMode is not None so the columns fill the width.
		/// </summary>
		public void StretchColumnsToFitWidth()
		{
			int available = ClientSize.Width;
			if (_autoScroll && _rowsCount * RowHeight > ClientSize.Height)
			{
				available -= SystemInformation.VerticalScrollBarWidth;
			}
			int total = TotalWidth;
			if (total >= available)
			{
				return;
			}
			List<ColumnInfo> stretch = new List<ColumnInfo>();
			foreach (ColumnInfo column in _columns)
			{
				if (column.AutoSizeMode != SourceGrid2.AutoSizeMode.None)
				{
					stretch.Add(column);
				}
			}
			if (stretch.Count == 0)
			{
				return;
			}
			// The extra width is shared evenly; the last column takes the remainder.
			int extra = available - total;
			int share = extra / stretch.Count;
			for (int i = 0; i < stretch.Count; i++)
			{
				int add = i == stretch.Count - 1 ? extra - share * (stretch.Count - 1) : share;
				stretch[i].SetWidthSilently(stretch[i].Width + add);
			}
			LayoutChanged();
		}

		#endregion

		#region Designer properties (stored only)

		/// <summary>
		/// Smallest row height for automatic sizing (stored).
		/// </summary>
		public int AutoSizeMinHeight
		{
			get { return _autoSizeMinHeight; }
			set { _autoSizeMinHeight = value; }
		}

		/// <summary>
		/// Smallest column width for automatic sizing.
		/// </summary>
		public int AutoSizeMinWidth
		{
			get { return _autoSizeMinWidth; }
			set { _autoSizeMinWidth = value; }
		}

		/// <summary>
		/// Stretch columns automatically on resize (stored).
		/// </summary>
		public bool AutoStretchColumnsToFitWidth
		{
			get { return _autoStretchColumnsToFitWidth; }
			set { _autoStretchColumnsToFitWidth = value; }
		}

		/// <summary>
		/// Stretch rows automatically on resize (stored).
		/// </summary>
		public bool AutoStretchRowsToFitHeight
		{
			get { return _autoStretchRowsToFitHeight; }
			set { _autoStretchRowsToFitHeight = value; }
		}

		/// <summary>
		/// Built-in context menu style (stored; ContextMenu is left alone).
		/// </summary>
		public ContextMenuStyle ContextMenuStyle
		{
			get { return _contextMenuStyle; }
			set { _contextMenuStyle = value; }
		}

		/// <summary>
		/// Focus style (stored).
		/// </summary>
		public FocusStyle FocusStyle
		{
			get { return _focusStyle; }
			set { _focusStyle = value; }
		}

		/// <summary>
		/// Tool tips on cells (stored).
		/// </summary>
		public bool GridToolTipActive
		{
			get { return _gridToolTipActive; }
			set { _gridToolTipActive = value; }
		}

		/// <summary>
		/// Keys the grid handles (stored).
		/// </summary>
		public GridSpecialKeys SpecialKeys
		{
			get { return _specialKeys; }
			set { _specialKeys = value; }
		}

		#endregion

		#region Layout and scrolling

		private int FixedRowsShown
		{
			get { return Math.Min(_fixedRows, _rowsCount); }
		}

		private int FixedColumnsShown
		{
			get { return Math.Min(_fixedColumns, _columns.Count); }
		}

		private int FixedHeight
		{
			get { return FixedRowsShown * RowHeight; }
		}

		private int FixedWidth
		{
			get { return WidthOf(0, FixedColumnsShown); }
		}

		private int TotalWidth
		{
			get { return WidthOf(0, _columns.Count); }
		}

		private Rectangle ViewRectangle
		{
			get
			{
				Size client = ClientSize;
				int width = client.Width - (_vShown ? _vScroll.Width : 0);
				int height = client.Height - (_hShown ? _hScroll.Height : 0);
				return new Rectangle(0, 0, Math.Max(0, width), Math.Max(0, height));
			}
		}

		private int PageRows
		{
			get { return Math.Max(1, (ViewRectangle.Height - FixedHeight) / RowHeight); }
		}

		private int WidthOf(int firstColumn, int count)
		{
			int width = 0;
			int last = Math.Min(_columns.Count, firstColumn + count);
			for (int column = Math.Max(0, firstColumn); column < last; column++)
			{
				width += _columns[column].Width;
			}
			return width;
		}

		private int RowTop(int row)
		{
			if (row < FixedRowsShown)
			{
				return row * RowHeight;
			}
			return FixedHeight + (row - _fixedRows - _topRow) * RowHeight;
		}

		private int ColumnLeft(int column)
		{
			int left = WidthOf(0, column);
			if (column >= FixedColumnsShown)
			{
				left -= _scrollX;
			}
			return left;
		}

		private Rectangle CellBounds(int row, int startColumn, int span)
		{
			return new Rectangle(ColumnLeft(startColumn), RowTop(row), WidthOf(startColumn, span), RowHeight);
		}

		/// <summary>
		/// Called when sizes or counts change: recomputes the scrollbars and repaints.
		/// </summary>
		internal void LayoutChanged()
		{
			if (_vScroll == null)
			{
				return;
			}
			UpdateScrollBars();
			PlaceEditor();
			InvalidateCells();
		}

		internal void InvalidateCells()
		{
			if (_redraw)
			{
				Invalidate();
			}
		}

		private void UpdateScrollBars()
		{
			_updatingScroll = true;
			try
			{
				Size client = ClientSize;
				int barWidth = SystemInformation.VerticalScrollBarWidth;
				int barHeight = SystemInformation.HorizontalScrollBarHeight;
				int totalHeight = _rowsCount * RowHeight;
				int totalWidth = TotalWidth;
				bool needV = false;
				bool needH = false;
				if (_autoScroll && client.Width > 0 && client.Height > 0)
				{
					needV = totalHeight > client.Height;
					needH = totalWidth > client.Width - (needV ? barWidth : 0);
					if (needH && !needV)
					{
						needV = totalHeight > client.Height - barHeight;
					}
				}
				_vShown = needV;
				_hShown = needH;
				int viewWidth = Math.Max(0, client.Width - (needV ? barWidth : 0));
				int viewHeight = Math.Max(0, client.Height - (needH ? barHeight : 0));

				int scrollRows = Math.Max(0, _rowsCount - _fixedRows);
				int pageRows = Math.Max(1, (viewHeight - FixedHeight) / RowHeight);
				_maxTopRow = needV ? Math.Max(0, scrollRows - pageRows) : 0;
				_topRow = Math.Max(0, Math.Min(_topRow, _maxTopRow));
				if (needV)
				{
					_vScroll.SetBounds(viewWidth, 0, barWidth, viewHeight);
					_vScroll.Minimum = 0;
					_vScroll.Maximum = Math.Max(0, scrollRows - 1);
					_vScroll.LargeChange = pageRows;
					_vScroll.SmallChange = 1;
					_vScroll.Value = _topRow;
				}
				_vScroll.Visible = needV;

				int scrollWidth = Math.Max(0, totalWidth - FixedWidth);
				int pageWidth = Math.Max(1, viewWidth - FixedWidth);
				_maxScrollX = needH ? Math.Max(0, scrollWidth - pageWidth) : 0;
				_scrollX = Math.Max(0, Math.Min(_scrollX, _maxScrollX));
				if (needH)
				{
					_hScroll.SetBounds(0, viewHeight, viewWidth, barHeight);
					_hScroll.Minimum = 0;
					_hScroll.Maximum = Math.Max(0, scrollWidth - 1);
					_hScroll.LargeChange = pageWidth;
					_hScroll.SmallChange = RowHeight;
					_hScroll.Value = _scrollX;
				}
				_hScroll.Visible = needH;
			}
			finally
			{
				_updatingScroll = false;
			}
		}

		private void SetScroll(int topRow, int scrollX)
		{
			topRow = Math.Max(0, Math.Min(topRow, _maxTopRow));
			scrollX = Math.Max(0, Math.Min(scrollX, _maxScrollX));
			if (topRow == _topRow && scrollX == _scrollX)
			{
				return;
			}
			if (_editControl != null)
			{
				EndEditInternal(false);
			}
			_topRow = topRow;
			_scrollX = scrollX;
			_updatingScroll = true;
			try
			{
				if (_vShown)
				{
					_vScroll.Value = _topRow;
				}
				if (_hShown)
				{
					_hScroll.Value = _scrollX;
				}
			}
			finally
			{
				_updatingScroll = false;
			}
			Invalidate();
		}

		private void ScrollBarValueChanged(object sender, EventArgs e)
		{
			if (_updatingScroll)
			{
				return;
			}
			SetScroll(_vShown ? _vScroll.Value : _topRow, _hShown ? _hScroll.Value : _scrollX);
		}

		private void ScrollIntoView(Position position)
		{
			int topRow = _topRow;
			int scrollX = _scrollX;
			if (_vShown && position.Row >= _fixedRows)
			{
				int index = position.Row - _fixedRows;
				int pageRows = PageRows;
				if (index < topRow)
				{
					topRow = index;
				}
				else if (index >= topRow + pageRows)
				{
					topRow = index - pageRows + 1;
				}
			}
			if (_hShown && position.Column >= FixedColumnsShown && position.Column < _columns.Count)
			{
				int left = WidthOf(0, position.Column) - FixedWidth;
				int right = left + _columns[position.Column].Width;
				int pageWidth = Math.Max(1, ViewRectangle.Width - FixedWidth);
				if (left < scrollX)
				{
					scrollX = left;
				}
				else if (right > scrollX + pageWidth)
				{
					scrollX = Math.Min(left, right - pageWidth);
				}
			}
			SetScroll(topRow, scrollX);
		}

		/// <summary>
		/// Recomputes the scrollbars when the size changes.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			LayoutChanged();
		}

		/// <summary>
		/// Scrolls the rows with the mouse wheel.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (!_vShown)
			{
				return;
			}
			int notches = e.Delta / 120;
			int rows = notches == 0 ? (e.Delta > 0 ? -1 : 1) : -notches * WheelRows;
			SetScroll(_topRow + rows, _scrollX);
			HandledMouseEventArgs handled = e as HandledMouseEventArgs;
			if (handled != null)
			{
				handled.Handled = true;
			}
		}

		#endregion

		#region Painting

		/// <summary>
		/// Paints the visible cells; fixed rows and columns stay in place.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (!_redraw)
			{
				return;
			}
			Graphics g = e.Graphics;
			using (SolidBrush background = new SolidBrush(BackColor))
			{
				g.FillRectangle(background, ClientRectangle);
			}
			if (_rowsCount > 0 && _columns.Count > 0)
			{
				Rectangle view = ViewRectangle;
				int fixedHeight = FixedHeight;
				int fixedWidth = FixedWidth;
				int fixedRowsShown = FixedRowsShown;
				int fixedColumnsShown = FixedColumnsShown;
				int firstRow = _fixedRows + _topRow;
				int lastRow = Math.Min(_rowsCount - 1, firstRow + (view.Height - fixedHeight) / RowHeight + 1);
				Rectangle scrollArea = Rectangle.FromLTRB(fixedWidth, fixedHeight, view.Right, view.Bottom);
				PaintBlock(g, firstRow, lastRow, fixedColumnsShown, _columns.Count - 1, scrollArea);
				PaintBlock(g, 0, fixedRowsShown - 1, fixedColumnsShown, _columns.Count - 1, Rectangle.FromLTRB(fixedWidth, 0, view.Right, Math.Min(fixedHeight, view.Bottom)));
				PaintBlock(g, firstRow, lastRow, 0, fixedColumnsShown - 1, Rectangle.FromLTRB(0, fixedHeight, Math.Min(fixedWidth, view.Right), view.Bottom));
				PaintBlock(g, 0, fixedRowsShown - 1, 0, fixedColumnsShown - 1, Rectangle.FromLTRB(0, 0, Math.Min(fixedWidth, view.Right), Math.Min(fixedHeight, view.Bottom)));
			}
			if (_vShown && _hShown)
			{
				Rectangle corner = Rectangle.FromLTRB(_vScroll.Left, _hScroll.Top, ClientSize.Width, ClientSize.Height);
				g.FillRectangle(SystemBrushes.Control, corner);
			}
			base.OnPaint(e);
		}

		private void PaintBlock(Graphics g, int firstRow, int lastRow, int firstColumn, int lastColumn, Rectangle clip)
		{
			if (lastRow < firstRow || lastColumn < firstColumn || clip.Width <= 0 || clip.Height <= 0)
			{
				return;
			}
			g.SetClip(clip);
			try
			{
				for (int row = firstRow; row <= lastRow; row++)
				{
					for (int column = firstColumn; column <= lastColumn; column++)
					{
						int start;
						int span;
						ICellVirtual cell = ResolveCell(row, column, out start, out span);
						if (start != column && column != firstColumn)
						{
							continue;
						}
						Rectangle bounds = CellBounds(row, start, span);
						if (bounds.IntersectsWith(clip))
						{
							PaintCell(g, cell, new Position(row, start), bounds);
						}
					}
				}
			}
			finally
			{
				g.ResetClip();
			}
		}

		private void PaintCell(Graphics g, ICellVirtual cell, Position position, Rectangle bounds)
		{
			CellVirtual virtualCell = cell as CellVirtual;
			if (virtualCell == null)
			{
				g.FillRectangle(SystemBrushes.Window, bounds);
				DrawGridLines(g, bounds);
				return;
			}
			string text = cell.GetDisplayText(position) ?? string.Empty;
			bool header = IsHeaderLook(virtualCell);
			bool selected = !header && _selection.Contains(position.Row);
			VisualModels.Common common = virtualCell.VisualModel as VisualModels.Common;
			Font font = CellFont(virtualCell);
			Color back;
			Color fore;
			if (header)
			{
				back = SystemColors.Control;
				fore = virtualCell.ForeColor.IsEmpty ? SystemColors.ControlText : virtualCell.ForeColor;
			}
			else if (selected)
			{
				back = SystemColors.Highlight;
				fore = SystemColors.HighlightText;
			}
			else
			{
				back = common != null ? common.BackColor : SystemColors.Window;
				if (!virtualCell.ForeColor.IsEmpty)
				{
					fore = virtualCell.ForeColor;
				}
				else if (common != null)
				{
					fore = common.ForeColor;
				}
				else if (virtualCell is Link)
				{
					fore = Color.Blue;
				}
				else
				{
					fore = SystemColors.WindowText;
				}
			}
			using (SolidBrush brush = new SolidBrush(back))
			{
				g.FillRectangle(brush, bounds);
			}
			if (header)
			{
				ControlPaint.DrawBorder3D(g, bounds, Border3DStyle.RaisedInner);
				using (Pen shadow = new Pen(SystemColors.ControlDark))
				{
					g.DrawLine(shadow, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
					g.DrawLine(shadow, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
				}
			}
			else
			{
				DrawGridLines(g, bounds);
			}
			Rectangle textBounds = new Rectangle(bounds.X + 3, bounds.Y + 1, bounds.Width - 6, bounds.Height - 2);
			if (!header && virtualCell is Cells.Real.ComboBox && bounds.Width > ComboGlyphWidth * 2)
			{
				textBounds.Width -= ComboGlyphWidth;
				DrawComboGlyph(g, bounds, selected ? fore : SystemColors.ControlDarkDark);
			}
			if (text.Length > 0 && textBounds.Width > 0)
			{
				using (SolidBrush brush = new SolidBrush(fore))
				{
					g.DrawString(text, font, brush, textBounds, FormatFor(virtualCell.TextAlignment));
				}
			}
			if (position == _focusPos)
			{
				using (Pen pen = new Pen(FocusLineColor))
				{
					g.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 2, bounds.Height - 2);
				}
			}
		}

		private static void DrawGridLines(Graphics g, Rectangle bounds)
		{
			using (Pen pen = new Pen(GridLineColor))
			{
				g.DrawLine(pen, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
				g.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
			}
		}

		private static void DrawComboGlyph(Graphics g, Rectangle bounds, Color color)
		{
			int centerX = bounds.Right - ComboGlyphWidth / 2 - 2;
			int centerY = bounds.Top + bounds.Height / 2;
			Point[] arrow =
			{
				new Point(centerX - 4, centerY - 2),
				new Point(centerX + 4, centerY - 2),
				new Point(centerX, centerY + 2)
			};
			using (SolidBrush brush = new SolidBrush(color))
			{
				g.FillPolygon(brush, arrow);
			}
		}

		private static StringFormat FormatFor(ContentAlignment alignment)
		{
			lock (Formats)
			{
				StringFormat format;
				if (Formats.TryGetValue(alignment, out format))
				{
					return format;
				}
				format = new StringFormat(StringFormatFlags.NoWrap);
				format.Trimming = StringTrimming.EllipsisCharacter;
				switch (alignment)
				{
					case ContentAlignment.TopLeft:
					case ContentAlignment.MiddleLeft:
					case ContentAlignment.BottomLeft:
						format.Alignment = StringAlignment.Near;
						break;
					case ContentAlignment.TopCenter:
					case ContentAlignment.MiddleCenter:
					case ContentAlignment.BottomCenter:
						format.Alignment = StringAlignment.Center;
						break;
					default:
						format.Alignment = StringAlignment.Far;
						break;
				}
				switch (alignment)
				{
					case ContentAlignment.TopLeft:
					case ContentAlignment.TopCenter:
					case ContentAlignment.TopRight:
						format.LineAlignment = StringAlignment.Near;
						break;
					case ContentAlignment.BottomLeft:
					case ContentAlignment.BottomCenter:
					case ContentAlignment.BottomRight:
						format.LineAlignment = StringAlignment.Far;
						break;
					default:
						format.LineAlignment = StringAlignment.Center;
						break;
				}
				Formats[alignment] = format;
				return format;
			}
		}

		private Font CellFont(CellVirtual cell)
		{
			if (cell == null)
			{
				return Font;
			}
			if (cell.Font != null)
			{
				return cell.Font;
			}
			VisualModels.Common common = cell.VisualModel as VisualModels.Common;
			if (common != null && common.Font != null)
			{
				return common.Font;
			}
			if (cell is Link)
			{
				if (_linkFont == null || _linkFontBase != Font)
				{
					if (_linkFont != null)
					{
						_linkFont.Dispose();
					}
					_linkFontBase = Font;
					_linkFont = new Font(Font, Font.Style | FontStyle.Underline);
				}
				return _linkFont;
			}
			return Font;
		}

		private static bool IsHeaderLook(CellVirtual cell)
		{
			return cell is Cells.Virtual.ColumnHeader
				|| cell is Cells.Virtual.RowHeader
				|| cell is Cells.Real.Header
				|| cell.VisualModel is VisualModels.Header
				|| cell.Behaviors.ContainsType<BehaviorModels.Button>();
		}

		private static bool IsUnselectable(ICellVirtual cell)
		{
			CellVirtual virtualCell = cell as CellVirtual;
			return virtualCell != null && virtualCell.Behaviors.ContainsType<BehaviorModels.Unselectable>();
		}

		/// <summary>
		/// Frees the cached link font.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && _linkFont != null)
			{
				_linkFont.Dispose();
				_linkFont = null;
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Hit testing

		private bool HitTest(Point point, out int row, out int column)
		{
			row = -1;
			column = -1;
			Rectangle view = ViewRectangle;
			if (!view.Contains(point))
			{
				return false;
			}
			int fixedHeight = FixedHeight;
			if (point.Y < fixedHeight)
			{
				row = point.Y / RowHeight;
			}
			else
			{
				row = _fixedRows + _topRow + (point.Y - fixedHeight) / RowHeight;
			}
			if (row < 0 || row >= _rowsCount)
			{
				row = -1;
				return false;
			}
			int fixedWidth = FixedWidth;
			for (int c = 0; c < _columns.Count; c++)
			{
				bool isFixed = c < FixedColumnsShown;
				if (!isFixed && point.X < fixedWidth)
				{
					break;
				}
				int left = ColumnLeft(c);
				if (point.X >= left && point.X < left + _columns[c].Width)
				{
					column = c;
					return true;
				}
			}
			row = -1;
			return false;
		}

		private int HitResizeBorder(Point point)
		{
			if (point.Y < 0 || point.Y >= FixedHeight || !ViewRectangle.Contains(point))
			{
				return -1;
			}
			int row = point.Y / RowHeight;
			for (int c = 0; c < _columns.Count; c++)
			{
				int right = ColumnLeft(c) + _columns[c].Width;
				if (Math.Abs(point.X - right) > ResizeMargin)
				{
					continue;
				}
				int start;
				int span;
				CellVirtual cell = ResolveCell(row, c, out start, out span) as CellVirtual;
				if (cell != null && start + span - 1 == c && cell.Behaviors.ResizeMode == CellResizeMode.Both)
				{
					return c;
				}
			}
			return -1;
		}

		#endregion

		#region Mouse

		/// <summary>
		/// A press on a cell: focus and selection (left or right button), a double click when
		/// e.Clicks is 2 and the previous press was within the double-click time and size (after a
		/// dialog Mono goes on reporting 2), and the editor when the cell's EditableMode asks for it.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (_editControl != null)
			{
				EndEditInternal(false);
			}
			if (CanFocus && !ContainsFocus)
			{
				Focus();
			}
			_mouseDownPos = Position.Empty;
			int now = Environment.TickCount;
			Size doubleClickSize = SystemInformation.DoubleClickSize;
			_mouseDownDouble = e.Clicks >= 2 && now - _lastPressTime <= SystemInformation.DoubleClickTime
				&& Math.Abs(e.X - _lastPressPoint.X) <= doubleClickSize.Width && Math.Abs(e.Y - _lastPressPoint.Y) <= doubleClickSize.Height;
			_lastPressTime = now;
			_lastPressPoint = e.Location;
			if (e.Button == MouseButtons.Left)
			{
				int resizeColumn = HitResizeBorder(e.Location);
				if (resizeColumn >= 0)
				{
					_resizeColumn = resizeColumn;
					_resizeStartX = e.X;
					_resizeStartWidth = _columns[resizeColumn].Width;
					return;
				}
			}
			int row;
			int column;
			if (!HitTest(e.Location, out row, out column))
			{
				return;
			}
			int start;
			int span;
			ICellVirtual cell = ResolveCell(row, column, out start, out span);
			if (cell == null)
			{
				return;
			}
			Position position = new Position(row, start);
			CellVirtual virtualCell = cell as CellVirtual;
			bool selectable = row >= _fixedRows && !IsUnselectable(cell);
			if (e.Button == MouseButtons.Right)
			{
				if (selectable && !_selection.Contains(row))
				{
					SetFocusCell(position);
					_selection.SelectOnly(row);
					_anchorRow = row;
				}
				return;
			}
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			_mouseDownPos = position;
			bool focusChanged = false;
			if (selectable)
			{
				focusChanged = _focusPos != position;
				SetFocusCell(position);
				Keys modifiers = CurrentModifierKeys;
				if (_selection.EnableMultiSelection && (modifiers & Keys.Control) == Keys.Control)
				{
					_selection.SetRow(row, !_selection.Contains(row));
					_anchorRow = row;
				}
				else if (_selection.EnableMultiSelection && (modifiers & Keys.Shift) == Keys.Shift
					&& _anchorRow >= _fixedRows && _anchorRow < _rowsCount)
				{
					_selection.SelectRange(_anchorRow, row);
				}
				else
				{
					_selection.SelectOnly(row);
					_anchorRow = row;
				}
			}
			if (_mouseDownDouble)
			{
				if (virtualCell != null)
				{
					virtualCell.OnDoubleClick(new PositionEventArgs(position, cell));
				}
				if (selectable && HasMode(virtualCell, EditableMode.DoubleClick))
				{
					StartEdit(position);
				}
			}
			else if (selectable)
			{
				if (HasMode(virtualCell, EditableMode.SingleClick) || (focusChanged && HasMode(virtualCell, EditableMode.Focus)))
				{
					StartEdit(position);
				}
			}
		}

		/// <summary>
		/// A release on the cell that was pressed completes a click (OnClick on the cell).
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (_resizeColumn >= 0)
			{
				_resizeColumn = -1;
				return;
			}
			Position down = _mouseDownPos;
			bool wasDouble = _mouseDownDouble;
			_mouseDownPos = Position.Empty;
			_mouseDownDouble = false;
			if (e.Button != MouseButtons.Left || wasDouble || down.Row < 0)
			{
				return;
			}
			int row;
			int column;
			if (!HitTest(e.Location, out row, out column))
			{
				return;
			}
			int start;
			int span;
			ICellVirtual cell = ResolveCell(row, column, out start, out span);
			CellVirtual virtualCell = cell as CellVirtual;
			if (virtualCell != null && down == new Position(row, start))
			{
				virtualCell.OnClick(new PositionEventArgs(down, cell));
			}
		}

		/// <summary>
		/// Drags a column border, or shows the resize and link cursors.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (_resizeColumn >= 0)
			{
				int width = Math.Max(MinimumColumnWidth, _resizeStartWidth + e.X - _resizeStartX);
				_columns[_resizeColumn].Width = width;
				return;
			}
			if (e.Button != MouseButtons.None)
			{
				return;
			}
			System.Windows.Forms.Cursor cursor = Cursors.Default;
			int row;
			int column;
			if (HitResizeBorder(e.Location) >= 0)
			{
				cursor = Cursors.VSplit;
			}
			else if (HitTest(e.Location, out row, out column))
			{
				int start;
				int span;
				if (ResolveCell(row, column, out start, out span) is Link)
				{
					cursor = Cursors.Hand;
				}
			}
			if (Cursor != cursor)
			{
				Cursor = cursor;
			}
		}

		private Keys CurrentModifierKeys
		{
			get { return TestModifierKeys ?? Control.ModifierKeys; }
		}

		private static bool HasMode(CellVirtual cell, EditableMode mode)
		{
			if (cell == null || cell.DataModel == null || !cell.DataModel.EnableEdit)
			{
				return false;
			}
			return (cell.DataModel.EditableMode & mode) == mode;
		}

		#endregion

		#region Keys and focus

		/// <summary>
		/// The arrow and paging keys are handled by the grid.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.PageUp:
				case Keys.PageDown:
				case Keys.Home:
				case Keys.End:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		/// <summary>
		/// Enter commits and Escape cancels the open editor.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (_editControl != null && _editControl.ContainsFocus && HandleEditorKey(keyData))
			{
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Passes the key to the focus cell's OnKeyDown.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled)
			{
				return;
			}
			if (_focusPos.Row < 0 || _focusPos.Row >= _rowsCount)
			{
				switch (e.KeyCode)
				{
					case Keys.Up:
					case Keys.Down:
					case Keys.Left:
					case Keys.Right:
					case Keys.PageUp:
					case Keys.PageDown:
						MoveFocusTo(FirstFocusableRow(_fixedRows, 1), 0, false);
						e.Handled = true;
						break;
				}
				return;
			}
			int start;
			int span;
			ICellVirtual cell = ResolveCell(_focusPos.Row, _focusPos.Column, out start, out span);
			CellVirtual virtualCell = cell as CellVirtual;
			if (virtualCell != null)
			{
				virtualCell.OnKeyDown(new PositionKeyEventArgs(new Position(_focusPos.Row, start), cell, e, this));
			}
		}

		/// <summary>
		/// The key handling of CellVirtual.OnKeyDown: arrows and paging move the focus and
		/// select its row, F2 opens the editor. Ctrl+Home and Ctrl+End are left to the cell.
		/// </summary>
		internal void DefaultKeyDown(PositionKeyEventArgs e, CellVirtual cell)
		{
			KeyEventArgs keys = e.KeyEventArgs;
			if (keys.Control && (keys.KeyCode == Keys.Home || keys.KeyCode == Keys.End))
			{
				return;
			}
			Position from = e.Position;
			switch (keys.KeyCode)
			{
				case Keys.Up:
					MoveFocusVertically(from, -1, keys.Shift);
					keys.Handled = true;
					break;
				case Keys.Down:
					MoveFocusVertically(from, 1, keys.Shift);
					keys.Handled = true;
					break;
				case Keys.PageUp:
					MoveFocusVertically(from, -PageRows, keys.Shift);
					keys.Handled = true;
					break;
				case Keys.PageDown:
					MoveFocusVertically(from, PageRows, keys.Shift);
					keys.Handled = true;
					break;
				case Keys.Left:
					MoveFocusHorizontally(from, -1);
					keys.Handled = true;
					break;
				case Keys.Right:
					MoveFocusHorizontally(from, 1);
					keys.Handled = true;
					break;
				case Keys.F2:
					if (HasMode(cell, EditableMode.F2Key))
					{
						StartEdit(from);
					}
					keys.Handled = true;
					break;
			}
		}

		private void MoveFocusVertically(Position from, int rows, bool extend)
		{
			if (from.Row < 0)
			{
				return;
			}
			int step = rows < 0 ? -1 : 1;
			int target = Math.Max(_fixedRows, Math.Min(_rowsCount - 1, from.Row + rows));
			int row = FirstFocusableRow(target, step);
			if (row < 0)
			{
				row = FirstFocusableRow(target, -step);
			}
			if (row < 0 || row == from.Row)
			{
				return;
			}
			MoveFocusTo(row, from.Column, extend);
		}

		private void MoveFocusHorizontally(Position from, int step)
		{
			int start;
			int span;
			ResolveCell(from.Row, from.Column, out start, out span);
			int column = step > 0 ? start + span : start - 1;
			while (column >= 0 && column < _columns.Count)
			{
				Position target;
				if (TryFocusable(from.Row, column, out target) && target.Column != start)
				{
					if (SetFocusCell(target))
					{
						OpenEditorOnFocus(target);
					}
					return;
				}
				column += step;
			}
		}

		private void MoveFocusTo(int row, int preferredColumn, bool extend)
		{
			if (row < 0)
			{
				return;
			}
			Position target;
			if (!TryFocusable(row, preferredColumn, out target) && !TryFirstFocusable(row, out target))
			{
				return;
			}
			if (!SetFocusCell(target))
			{
				return;
			}
			if (extend && _selection.EnableMultiSelection && _anchorRow >= _fixedRows && _anchorRow < _rowsCount)
			{
				_selection.SelectRange(_anchorRow, row);
			}
			else
			{
				_selection.SelectOnly(row);
				_anchorRow = row;
			}
			OpenEditorOnFocus(target);
		}

		private void OpenEditorOnFocus(Position position)
		{
			int start;
			int span;
			CellVirtual cell = ResolveCell(position.Row, position.Column, out start, out span) as CellVirtual;
			if (HasMode(cell, EditableMode.Focus))
			{
				StartEdit(position);
			}
		}

		private int FirstFocusableRow(int fromRow, int step)
		{
			for (int row = fromRow; row >= _fixedRows && row < _rowsCount; row += step)
			{
				Position target;
				if (TryFirstFocusable(row, out target))
				{
					return row;
				}
			}
			return -1;
		}

		private bool TryFocusable(int row, int column, out Position position)
		{
			position = Position.Empty;
			if (row < _fixedRows || row >= _rowsCount || column < 0 || column >= _columns.Count)
			{
				return false;
			}
			int start;
			int span;
			ICellVirtual cell = ResolveCell(row, column, out start, out span);
			if (cell == null || IsUnselectable(cell))
			{
				return false;
			}
			position = new Position(row, start);
			return true;
		}

		private bool TryFirstFocusable(int row, out Position position)
		{
			for (int column = 0; column < _columns.Count; column++)
			{
				if (TryFocusable(row, column, out position))
				{
					return true;
				}
			}
			position = Position.Empty;
			return false;
		}

		/// <summary>
		/// Moves the focus cell (ending an edit elsewhere) and scrolls it into view.
		/// </summary>
		private bool SetFocusCell(Position position)
		{
			if (_editControl != null && _editPos != position)
			{
				EndEditInternal(false);
			}
			_focusPos = position;
			ScrollIntoView(position);
			InvalidateCells();
			return true;
		}

		/// <summary>
		/// Rows[i].Focus(): the focus column is kept, or the first column taken.
		/// </summary>
		internal bool FocusRowInternal(int row)
		{
			int column = _focusPos.Column >= 0 ? _focusPos.Column : 0;
			Position target;
			if (!TryFocusable(row, column, out target) && !TryFirstFocusable(row, out target))
			{
				return false;
			}
			return SetFocusCell(target);
		}

		#endregion

		#region Editing

		/// <summary>
		/// Opens the editor of the cell at the position, if its data model allows it and
		/// OnEditStarting accepts.
		/// </summary>
		internal bool StartEdit(Position position)
		{
			int start;
			int span;
			ICellVirtual cell = ResolveCell(position.Row, position.Column, out start, out span);
			position = new Position(position.Row, start);
			CellVirtual virtualCell = cell as CellVirtual;
			if (virtualCell == null)
			{
				return false;
			}
			DataModelBase editor = virtualCell.DataModel;
			if (editor == null || !editor.EnableEdit)
			{
				return false;
			}
			if (_editControl != null)
			{
				if (_editPos == position && _editCell == virtualCell)
				{
					return true;
				}
				EndEditInternal(false);
				if (_editControl != null)
				{
					return false;
				}
			}
			if (_focusPos != position)
			{
				SetFocusCell(position);
			}
			PositionCancelEventArgs args = new PositionCancelEventArgs(position, cell);
			virtualCell.OnEditStarting(args);
			if (!args.Accepted || _editControl != null)
			{
				return false;
			}
			ScrollIntoView(position);
			object value = cell.GetValue(position);
			Control control = editor.CreateControl();
			control.Font = CellFont(virtualCell);
			_editCell = virtualCell;
			_editPos = position;
			_editor = editor;
			_editControl = control;
			PlaceEditor();
			Controls.Add(control);
			control.BringToFront();
			editor.SetControlValue(control, value);
			HookEditor(control, true);
			control.Focus();
			InvalidateCells();
			return true;
		}

		/// <summary>
		/// Closes the open editor; unless cancelled, its value goes to SetValue. OnEditEnded
		/// follows in both cases.
		/// </summary>
		internal bool EndEditInternal(bool cancel)
		{
			if (_editControl == null || _editClosing)
			{
				return false;
			}
			_editClosing = true;
			try
			{
				Control control = _editControl;
				CellVirtual cell = _editCell;
				Position position = _editPos;
				DataModelBase editor = _editor;
				object value = null;
				bool commit = false;
				if (!cancel)
				{
					System.Windows.Forms.ComboBox combo = control as System.Windows.Forms.ComboBox;
					if (combo != null && combo.DroppedDown)
					{
						combo.DroppedDown = false;
					}
					commit = editor.TryGetControlValue(control, out value);
				}
				bool hadFocus = control.ContainsFocus;
				_editControl = null;
				_editCell = null;
				_editor = null;
				_editPos = Position.Empty;
				if (hadFocus && CanFocus)
				{
					Focus();
				}
				HookEditor(control, false);
				control.Visible = false;
				Controls.Remove(control);
				if (IsHandleCreated)
				{
					// Disposed later: this may run inside one of the editor's own events.
					BeginInvoke(new MethodInvoker(delegate
					{
						if (!control.IsDisposed)
						{
							control.Dispose();
						}
					}));
				}
				else
				{
					control.Dispose();
				}
				if (commit)
				{
					cell.SetValue(position, value);
				}
				cell.OnEditEnded(new PositionCancelEventArgs(position, cell));
				InvalidateCells();
				return true;
			}
			finally
			{
				_editClosing = false;
			}
		}

		internal bool IsEditingCell(CellVirtual cell, Position position)
		{
			return _editControl != null && _editCell == cell && _editPos == position;
		}

		internal bool EndEditOfCell(CellVirtual cell, bool cancel)
		{
			if (_editControl == null || _editCell != cell)
			{
				return false;
			}
			return EndEditInternal(cancel);
		}

		private bool HandleEditorKey(Keys keyData)
		{
			if (_editControl == null)
			{
				return false;
			}
			if (keyData == Keys.Enter)
			{
				EndEditInternal(false);
				return true;
			}
			if (keyData == Keys.Escape)
			{
				System.Windows.Forms.ComboBox combo = _editControl as System.Windows.Forms.ComboBox;
				if (combo != null && combo.DroppedDown)
				{
					combo.DroppedDown = false;
				}
				EndEditInternal(true);
				return true;
			}
			return false;
		}

		private void PlaceEditor()
		{
			if (_editControl == null)
			{
				return;
			}
			int start;
			int span;
			ResolveCell(_editPos.Row, _editPos.Column, out start, out span);
			Rectangle bounds = CellBounds(_editPos.Row, start, span);
			_editControl.SetBounds(bounds.X, bounds.Y, bounds.Width - 1, bounds.Height);
		}

		private void HookEditor(Control control, bool hook)
		{
			if (hook)
			{
				control.LostFocus += EditorFocusLost;
				control.Leave += EditorFocusLost;
				control.KeyDown += EditorKeyDown;
			}
			else
			{
				control.LostFocus -= EditorFocusLost;
				control.Leave -= EditorFocusLost;
				control.KeyDown -= EditorKeyDown;
			}
			foreach (Control child in control.Controls)
			{
				HookEditor(child, hook);
			}
		}

		private void EditorKeyDown(object sender, KeyEventArgs e)
		{
			if ((e.KeyData == Keys.Enter || e.KeyData == Keys.Escape) && HandleEditorKey(e.KeyData))
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
			}
		}

		private void EditorFocusLost(object sender, EventArgs e)
		{
			if (_editControl == null || _editClosing)
			{
				return;
			}
			if (!_editControl.ContainsFocus)
			{
				EndEditInternal(false);
			}
			else if (IsHandleCreated)
			{
				// The focus may still be moving; look again once it has settled.
				BeginInvoke(new MethodInvoker(CheckEditorFocus));
			}
		}

		private void CheckEditorFocus()
		{
			if (_editControl != null && !_editClosing && !_editControl.ContainsFocus)
			{
				EndEditInternal(false);
			}
		}

		#endregion

		#region Test support

		/// <summary>
		/// The client rectangle of the cell (or of the cell spanning the position) at the
		/// current scroll position.
		/// </summary>
		internal Rectangle GetCellRectangle(int row, int column)
		{
			int start;
			int span;
			ResolveCell(row, column, out start, out span);
			return CellBounds(row, start, span);
		}

		/// <summary>
		/// The open editor control, or null.
		/// </summary>
		internal Control EditorControl
		{
			get { return _editControl; }
		}

		/// <summary>
		/// The position of the open editor, or Position.Empty.
		/// </summary>
		internal Position EditPosition
		{
			get { return _editPos; }
		}

		/// <summary>
		/// When set, used instead of Control.ModifierKeys for Ctrl- and Shift-clicks.
		/// </summary>
		internal Keys? TestModifierKeys { get; set; }

		/// <summary>
		/// Sends a key to the open editor: Enter commits, Escape cancels.
		/// </summary>
		internal void SendKey(Keys keyData)
		{
			HandleEditorKey(keyData);
		}

		/// <summary>
		/// A left click (press and release) in the middle of the cell.
		/// </summary>
		internal void ClickCell(int row, int column)
		{
			Point point = CellCenter(row, column);
			OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0));
			OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0));
		}

		/// <summary>
		/// A left double click in the middle of the cell (a click, then a press with Clicks 2).
		/// </summary>
		internal void DoubleClickCell(int row, int column)
		{
			ClickCell(row, column);
			Point point = CellCenter(row, column);
			OnMouseDown(new MouseEventArgs(MouseButtons.Left, 2, point.X, point.Y, 0));
			OnMouseUp(new MouseEventArgs(MouseButtons.Left, 2, point.X, point.Y, 0));
		}

		private Point CellCenter(int row, int column)
		{
			// A user clicks a cell he sees, so it is scrolled into view first.
			ScrollIntoView(new Position(row, column));
			Rectangle bounds = GetCellRectangle(row, column);
			return new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
		}

		#endregion

		/// <summary>
		/// A vertical scrollbar that does not take the keyboard focus from the grid.
		/// </summary>
		private sealed class GridVScrollBar : VScrollBar
		{
			public GridVScrollBar()
			{
				SetStyle(ControlStyles.Selectable, false);
				TabStop = false;
			}
		}

		/// <summary>
		/// A horizontal scrollbar that does not take the keyboard focus from the grid.
		/// </summary>
		private sealed class GridHScrollBar : HScrollBar
		{
			public GridHScrollBar()
			{
				SetStyle(ControlStyles.Selectable, false);
				TabStop = false;
			}
		}
	}
}
