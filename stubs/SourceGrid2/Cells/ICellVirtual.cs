// Part of a small replacement for the SourceGrid2 grid library, written from this program's callers.
using SourceGrid2.BehaviorModels;
using SourceGrid2.DataModels;

namespace SourceGrid2.Cells
{
	/// <summary>
	/// A cell as the grid sees it; one virtual cell may serve many positions.
	/// </summary>
	public interface ICellVirtual
	{
		/// <summary>
		/// True while this cell's editor is open at exactly this position.
		/// </summary>
		bool IsEditing(Position position);

		/// <summary>
		/// Closes this cell's open editor, keeping the value typed so far.
		/// </summary>
		bool EndEdit(bool cancel);

		/// <summary>
		/// The value at the position as display text.
		/// </summary>
		string GetDisplayText(Position position);

		/// <summary>
		/// The value at the position.
		/// </summary>
		object GetValue(Position position);

		/// <summary>
		/// Stores a value at the position.
		/// </summary>
		void SetValue(Position position, object value);
	}

	/// <summary>
	/// A cell that holds its own value (the cells of a Grid).
	/// </summary>
	public interface ICell : ICellVirtual
	{
		/// <summary>
		/// The value as display text.
		/// </summary>
		string DisplayText { get; }

		/// <summary>
		/// The stored value.
		/// </summary>
		object Value { get; set; }

		/// <summary>
		/// How the value is edited; null means not editable.
		/// </summary>
		DataModelBase DataModel { get; set; }

		/// <summary>
		/// The behaviours attached to the cell.
		/// </summary>
		BehaviorModelCollection Behaviors { get; }

		/// <summary>
		/// The number of columns the cell covers, starting at its own.
		/// </summary>
		int ColumnSpan { get; set; }
	}
}
