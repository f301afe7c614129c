// Part of a small replacement for the SourceGrid2 grid library, written from this program's callers.
using System;
using System.Collections;
using SourceGrid2.BehaviorModels;
using SourceGrid2.Cells.Virtual;
using SourceGrid2.DataModels;
using SourceGrid2.VisualModels;

namespace SourceGrid2.Cells.Real
{
	/// <summary>
	/// A cell of a Grid that holds its own value.
	/// </summary>
	public class Cell : CellVirtual, ICell
	{
		private object _value;
		private int _columnSpan = 1;

		/// <summary>
		/// Creates a cell that is not editable.
		/// </summary>
		public Cell(object value)
		{
			_value = value;
		}

		/// <summary>
		/// Creates a cell edited as the data model says.
		/// </summary>
		public Cell(object value, DataModelBase dataModel)
		{
			_value = value;
			DataModel = dataModel;
		}

		/// <summary>
		/// The stored value.
		/// </summary>
		public object Value
		{
			get { return _value; }
			set
			{
				_value = value;
				OnValueChanged(new PositionEventArgs(Position.Empty, this));
			}
		}

		/// <summary>
		/// The value as display text.
		/// </summary>
		public string DisplayText
		{
			get { return FormatValue(_value); }
		}

		/// <summary>
		/// The number of columns the cell covers, starting at its own.
		/// </summary>
		public int ColumnSpan
		{
			get { return _columnSpan; }
			set
			{
				_columnSpan = Math.Max(1, value);
				if (Grid != null)
				{
					Grid.InvalidateCells();
				}
			}
		}

		/// <summary>
		/// Returns the stored value.
		/// </summary>
		public override object GetValue(Position position)
		{
			return _value;
		}

		/// <summary>
		/// Stores the value.
		/// </summary>
		public override void SetValue(Position position, object value)
		{
			_value = value;
			OnValueChanged(new PositionEventArgs(position, this));
		}
	}

	/// <summary>
	/// A header-looking cell with a fixed caption.
	/// </summary>
	public class Header : Cell
	{
		/// <summary>
		/// Creates the header cell; null models are allowed.
		/// </summary>
		public Header(object value, IVisualModel visualModel, IBehaviorModel behaviorModel)
			: base(value)
		{
			VisualModel = visualModel ?? SourceGrid2.VisualModels.Header.RowHeader;
			if (behaviorModel != null)
			{
				Behaviors.Add(behaviorModel);
			}
		}
	}

	/// <summary>
	/// A cell edited with a ComboBox of standard values.
	/// </summary>
	public class ComboBox : Cell
	{
		/// <summary>
		/// Creates the combo cell; exclusive allows only the standard values.
		/// </summary>
		public ComboBox(object value, Type type, ICollection standardValues, bool exclusive)
			: base(value, new EditorComboBox(type, standardValues, exclusive))
		{
		}
	}
}
