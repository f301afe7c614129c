// Part of a small replacement for the SourceGrid2 grid library, written from this program's callers.
using System.Drawing;
using SourceGrid2.BehaviorModels;
using SourceGrid2.DataModels;
using SourceGrid2.VisualModels;

namespace SourceGrid2.Cells.Virtual
{
	/// <summary>
	/// Base of all cells: reads and writes its value through GetValue/SetValue and passes
	/// its events on to its behaviours.
	/// </summary>
	public abstract class CellVirtual : ICellVirtual
	{
		private readonly BehaviorModelCollection _behaviors = new BehaviorModelCollection();
		private GridVirtual _grid;
		private DataModelBase _dataModel;
		private IVisualModel _visualModel;
		private ContentAlignment _textAlignment = ContentAlignment.MiddleLeft;
		private Font _font;
		private Color _foreColor = Color.Empty;

		/// <summary>
		/// Creates the cell.
		/// </summary>
		protected CellVirtual()
		{
		}

		/// <summary>
		/// The grid the cell is bound to.
		/// </summary>
		public GridVirtual Grid
		{
			get { return _grid; }
		}

		/// <summary>
		/// The behaviours attached to the cell.
		/// </summary>
		public BehaviorModelCollection Behaviors
		{
			get { return _behaviors; }
		}

		/// <summary>
		/// How the value is edited; null means not editable.
		/// </summary>
		public DataModelBase DataModel
		{
			get { return _dataModel; }
			set
			{
				_dataModel = value;
				Repaint();
			}
		}

		/// <summary>
		/// The look of the cell.
		/// </summary>
		public IVisualModel VisualModel
		{
			get { return _visualModel; }
			set
			{
				_visualModel = value;
				Repaint();
			}
		}

		/// <summary>
		/// Where the text sits in the cell.
		/// </summary>
		public ContentAlignment TextAlignment
		{
			get { return _textAlignment; }
			set
			{
				_textAlignment = value;
				Repaint();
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
				Repaint();
			}
		}

		/// <summary>
		/// The text colour, or Color.Empty for the default.
		/// </summary>
		public Color ForeColor
		{
			get { return _foreColor; }
			set
			{
				_foreColor = value;
				Repaint();
			}
		}

		/// <summary>
		/// What opens the editor (that of the DataModel).
		/// </summary>
		public EditableMode EditableMode
		{
			get { return _dataModel == null ? EditableMode.None : _dataModel.EditableMode; }
			set
			{
				if (_dataModel != null)
				{
					_dataModel.EditableMode = value;
				}
			}
		}

		/// <summary>
		/// Whether the editor may open (that of the DataModel).
		/// </summary>
		public bool EnableEdit
		{
			get { return _dataModel != null && _dataModel.EnableEdit; }
			set
			{
				if (_dataModel != null)
				{
					_dataModel.EnableEdit = value;
				}
			}
		}

		/// <summary>
		/// Binds the cell to a grid, which sets Grid.
		/// </summary>
		public void BindToGrid(GridVirtual grid)
		{
			_grid = grid;
		}

		/// <summary>
		/// The value at the position.
		/// </summary>
		public abstract object GetValue(Position position);

		/// <summary>
		/// Stores a value at the position.
		/// </summary>
		public abstract void SetValue(Position position, object value);

		/// <summary>
		/// The value at the position as display text.
		/// </summary>
		public virtual string GetDisplayText(Position position)
		{
			return FormatValue(GetValue(position));
		}

		/// <summary>
		/// Called on a click on the cell.
		/// </summary>
		public virtual void OnClick(PositionEventArgs e)
		{
		}

		/// <summary>
		/// Called on a double click on the cell; passed on to the behaviours.
		/// </summary>
		public virtual void OnDoubleClick(PositionEventArgs e)
		{
			foreach (BehaviorModelGroup group in _behaviors.Groups)
			{
				group.OnDoubleClick(e);
			}
		}

		/// <summary>
		/// Called before the editor opens; the base passes it on to the behaviours and lets
		/// the edit go ahead. An override that does not call the base keeps the editor closed.
		/// </summary>
		public virtual void OnEditStarting(PositionCancelEventArgs e)
		{
			foreach (BehaviorModelGroup group in _behaviors.Groups)
			{
				group.OnEditStarting(e);
			}
			e.Accepted = true;
		}

		/// <summary>
		/// Called after the edit ended and the value was committed; passed on to the behaviours.
		/// </summary>
		public virtual void OnEditEnded(PositionCancelEventArgs e)
		{
			foreach (BehaviorModelGroup group in _behaviors.Groups)
			{
				group.OnEditEnded(e);
			}
		}

		/// <summary>
		/// Called for a key pressed while the cell has the focus; the base moves the focus
		/// with the arrow keys and opens the editor on F2.
		/// </summary>
		public virtual void OnKeyDown(PositionKeyEventArgs e)
		{
			GridVirtual grid = e.SourceGrid ?? _grid;
			if (grid != null)
			{
				grid.DefaultKeyDown(e, this);
			}
		}

		/// <summary>
		/// Called after the value changed; repaints the grid.
		/// </summary>
		public virtual void OnValueChanged(PositionEventArgs e)
		{
			Repaint();
		}

		/// <summary>
		/// True while this cell's editor is open at exactly this position.
		/// </summary>
		public bool IsEditing(Position position)
		{
			return _grid != null && _grid.IsEditingCell(this, position);
		}

		/// <summary>
		/// Closes this cell's open editor; the value typed so far is kept unless cancel is true.
		/// </summary>
		public bool EndEdit(bool cancel)
		{
			return _grid != null && _grid.EndEditOfCell(this, cancel);
		}

		internal string FormatValue(object value)
		{
			return ValueText.Format(value);
		}

		private void Repaint()
		{
			if (_grid != null)
			{
				_grid.InvalidateCells();
			}
		}
	}

	/// <summary>
	/// A column header cell (header look).
	/// </summary>
	public abstract class ColumnHeader : CellVirtual
	{
		/// <summary>
		/// Creates the cell.
		/// </summary>
		protected ColumnHeader()
		{
		}

		/// <summary>
		/// The sort state of the column.
		/// </summary>
		public virtual SortStatus GetSortStatus(Position position)
		{
			return new SortStatus(GridSortMode.None, false);
		}

		/// <summary>
		/// Sets the sort state of the column.
		/// </summary>
		public virtual void SetSortMode(Position position, GridSortMode mode)
		{
		}
	}

	/// <summary>
	/// A cell shown as a hyperlink; a click calls OnClick.
	/// </summary>
	public abstract class Link : CellVirtual
	{
		/// <summary>
		/// Creates the cell.
		/// </summary>
		protected Link()
		{
		}
	}

	/// <summary>
	/// A row header cell (header look).
	/// </summary>
	public abstract class RowHeader : CellVirtual
	{
		/// <summary>
		/// Creates the cell.
		/// </summary>
		protected RowHeader()
		{
			VisualModel = SourceGrid2.VisualModels.Header.RowHeader;
		}
	}
}
