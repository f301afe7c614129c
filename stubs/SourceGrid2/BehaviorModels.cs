// Part of a small replacement for the SourceGrid2 grid library, written from this program's callers.
using System.Collections.Generic;

namespace SourceGrid2.BehaviorModels
{
	/// <summary>
	/// Something attached to a cell that changes how it reacts.
	/// </summary>
	public interface IBehaviorModel
	{
	}

	/// <summary>
	/// The behaviours attached to a cell.
	/// </summary>
	public class BehaviorModelCollection
	{
		private readonly List<IBehaviorModel> _items = new List<IBehaviorModel>();

		/// <summary>
		/// Adds a behaviour (null is accepted and ignored when events are passed on).
		/// </summary>
		public void Add(IBehaviorModel behavior)
		{
			_items.Add(behavior);
		}

		internal IEnumerable<BehaviorModelGroup> Groups
		{
			get
			{
				// A copy, so a handler may add behaviours while events are passed on.
				foreach (IBehaviorModel item in _items.ToArray())
				{
					BehaviorModelGroup group = item as BehaviorModelGroup;
					if (group != null)
					{
						yield return group;
					}
				}
			}
		}

		internal bool ContainsType<T>() where T : IBehaviorModel
		{
			foreach (IBehaviorModel item in _items)
			{
				if (item is T)
				{
					return true;
				}
			}
			return false;
		}

		internal CellResizeMode ResizeMode
		{
			get
			{
				CellResizeMode mode = CellResizeMode.None;
				foreach (IBehaviorModel item in _items)
				{
					Resize resize = item as Resize;
					if (resize != null)
					{
						mode = resize.Mode;
					}
				}
				return mode;
			}
		}
	}

	/// <summary>
	/// A behaviour whose handlers a subclass overrides; the cell passes its events on to it.
	/// </summary>
	public class BehaviorModelGroup : IBehaviorModel
	{
		/// <summary>
		/// Creates the behaviour.
		/// </summary>
		public BehaviorModelGroup()
		{
		}

		/// <summary>
		/// Called when the cell is double clicked.
		/// </summary>
		public virtual void OnDoubleClick(PositionEventArgs e)
		{
		}

		/// <summary>
		/// Called before the cell's editor opens.
		/// </summary>
		public virtual void OnEditStarting(PositionCancelEventArgs e)
		{
		}

		/// <summary>
		/// Called after the cell's edit has ended (and its value was committed).
		/// </summary>
		public virtual void OnEditEnded(PositionCancelEventArgs e)
		{
		}
	}

	/// <summary>
	/// Gives a cell a raised, clickable button look.
	/// </summary>
	public class Button : IBehaviorModel
	{
		/// <summary>
		/// Creates the behaviour.
		/// </summary>
		public Button()
		{
		}
	}

	/// <summary>
	/// Lets (or stops) the user resize the column by dragging the cell's right border.
	/// </summary>
	public class Resize : IBehaviorModel
	{
		private readonly CellResizeMode _mode;

		/// <summary>
		/// Creates the behaviour.
		/// </summary>
		public Resize(CellResizeMode mode)
		{
			_mode = mode;
		}

		internal CellResizeMode Mode
		{
			get { return _mode; }
		}
	}

	/// <summary>
	/// Makes a cell take neither focus nor selection.
	/// </summary>
	public class Unselectable : IBehaviorModel
	{
		/// <summary>
		/// The shared instance.
		/// </summary>
		public static readonly Unselectable Default = new Unselectable();

		private Unselectable()
		{
		}
	}

	/// <summary>
	/// Row header behaviour of real header cells.
	/// </summary>
	public class RowHeader : IBehaviorModel
	{
		/// <summary>
		/// Creates the behaviour.
		/// </summary>
		public RowHeader()
		{
		}
	}
}
