// Part of a small replacement for the SourceGrid2 grid library, written from this program's callers.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace SourceGrid2.DataModels
{
	/// <summary>
	/// How a cell's value is edited: what opens the editor, and the editor control with the value
	/// going in and out.
	/// </summary>
	public abstract class DataModelBase
	{
		private bool _enableEdit = true;
		private EditableMode _editableMode = EditableMode.DoubleClick | EditableMode.F2Key;

		/// <summary>
		/// False keeps the editor closed.
		/// </summary>
		public bool EnableEdit
		{
			get { return _enableEdit; }
			set { _enableEdit = value; }
		}

		/// <summary>
		/// What opens the editor.
		/// </summary>
		public EditableMode EditableMode
		{
			get { return _editableMode; }
			set { _editableMode = value; }
		}

		internal abstract Control CreateControl();

		internal abstract void SetControlValue(Control control, object value);

		internal abstract bool TryGetControlValue(Control control, out object value);
	}

	/// <summary>
	/// Converts values to and from text for the editors.
	/// </summary>
	internal static class ValueText
	{
		internal static string Format(object value)
		{
			if (value == null)
			{
				return string.Empty;
			}
			return Convert.ToString(value, CultureInfo.CurrentCulture);
		}

		internal static object Parse(string text, Type type)
		{
			if (type == null || type == typeof(string) || type == typeof(object))
			{
				return text;
			}
			TypeConverter converter = TypeDescriptor.GetConverter(type);
			return converter.ConvertFromString(null, CultureInfo.CurrentCulture, text.Trim());
		}

		internal static object ChangeType(object value, Type type)
		{
			if (value == null || type == null || type.IsInstanceOfType(value))
			{
				return value;
			}
			string text = value as string;
			if (text != null)
			{
				return Parse(text, type);
			}
			if (type == typeof(string))
			{
				return Format(value);
			}
			return Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
		}
	}

	/// <summary>
	/// Edits a value as text in a TextBox; the text is converted to the value type.
	/// </summary>
	public class EditorTextBox : DataModelBase
	{
		private readonly Type _valueType;

		/// <summary>
		/// Creates a text editor for values of the given type.
		/// </summary>
		public EditorTextBox(Type type)
		{
			_valueType = type;
		}

		internal override Control CreateControl()
		{
			TextBox box = new TextBox();
			box.BorderStyle = BorderStyle.FixedSingle;
			return box;
		}

		internal override void SetControlValue(Control control, object value)
		{
			TextBox box = (TextBox)control;
			box.Text = ValueText.Format(value);
			box.SelectAll();
		}

		internal override bool TryGetControlValue(Control control, out object value)
		{
			value = null;
			try
			{
				value = ValueText.Parse(control.Text, _valueType);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}

	/// <summary>
	/// Edits a value with a ComboBox of standard values.
	/// </summary>
	public class EditorComboBox : DataModelBase
	{
		private readonly Type _valueType;
		private readonly ArrayList _values;
		private bool _allowNull;

		/// <summary>
		/// Creates a combo editor that allows only the given values (every caller asks for that).
		/// </summary>
		public EditorComboBox(Type type, ICollection standardValues, bool exclusive)
		{
			_valueType = type;
			_values = standardValues == null ? new ArrayList() : new ArrayList(standardValues);
		}

		/// <summary>
		/// Adds an empty choice that gives a null value.
		/// </summary>
		public bool AllowNull
		{
			get { return _allowNull; }
			set { _allowNull = value; }
		}

		internal override Control CreateControl()
		{
			System.Windows.Forms.ComboBox combo = new System.Windows.Forms.ComboBox();
			combo.DropDownStyle = ComboBoxStyle.DropDownList;
			combo.MaxDropDownItems = 12;
			if (_allowNull)
			{
				combo.Items.Add(string.Empty);
			}
			foreach (object item in _values)
			{
				combo.Items.Add(item);
			}
			return combo;
		}

		internal override void SetControlValue(Control control, object value)
		{
			System.Windows.Forms.ComboBox combo = (System.Windows.Forms.ComboBox)control;
			int index = -1;
			string text = ValueText.Format(value);
			int first = _allowNull ? 1 : 0;
			for (int i = first; i < combo.Items.Count; i++)
			{
				object item = combo.Items[i];
				if (Equals(item, value) || ValueText.Format(item) == text)
				{
					index = i;
					break;
				}
			}
			if (index < 0 && _allowNull && text.Length == 0)
			{
				index = 0;
			}
			combo.SelectedIndex = index;
		}

		internal override bool TryGetControlValue(Control control, out object value)
		{
			System.Windows.Forms.ComboBox combo = (System.Windows.Forms.ComboBox)control;
			value = null;
			int index = combo.SelectedIndex;
			if (_allowNull && index == 0)
			{
				return true;
			}
			if (index < 0)
			{
				return false;
			}
			value = ValueText.ChangeType(combo.Items[index], _valueType);
			return true;
		}
	}

	/// <summary>
	/// Edits a number with a NumericUpDown.
	/// </summary>
	public class EditorNumericUpDown : DataModelBase
	{
		private readonly Type _valueType;
		private readonly decimal _maximum;
		private readonly decimal _minimum;
		private readonly decimal _increment;

		/// <summary>
		/// Creates a number editor with the given range and step.
		/// </summary>
		public EditorNumericUpDown(Type type, decimal maximum, decimal minimum, decimal increment)
		{
			_valueType = type;
			_maximum = maximum;
			_minimum = minimum;
			_increment = increment;
		}

		internal override Control CreateControl()
		{
			NumericUpDown upDown = new NumericUpDown();
			upDown.Minimum = _minimum;
			upDown.Maximum = _maximum;
			upDown.Increment = _increment;
			upDown.BorderStyle = BorderStyle.FixedSingle;
			return upDown;
		}

		internal override void SetControlValue(Control control, object value)
		{
			NumericUpDown upDown = (NumericUpDown)control;
			decimal number = _minimum;
			try
			{
				if (value != null)
				{
					number = Convert.ToDecimal(value, CultureInfo.CurrentCulture);
				}
			}
			catch (Exception)
			{
				number = _minimum;
			}
			upDown.Value = Clamp(number);
		}

		internal override bool TryGetControlValue(Control control, out object value)
		{
			NumericUpDown upDown = (NumericUpDown)control;
			decimal number;
			// The typed text may not have reached Value yet, so it is read first.
			if (!decimal.TryParse(upDown.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out number))
			{
				number = upDown.Value;
			}
			number = Clamp(number);
			value = null;
			try
			{
				value = ValueText.ChangeType(number, _valueType);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		private decimal Clamp(decimal number)
		{
			if (number < _minimum)
			{
				return _minimum;
			}
			if (number > _maximum)
			{
				return _maximum;
			}
			return number;
		}
	}
}
