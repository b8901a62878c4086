/*
 * Backs a grid editor for a list of strings. It exposes the shared binding list, supplies Number,
 * Value and Size text columns titled from DisplayName attributes, and renumbers on every
 * ListChanged so each row's Number equals its index. New rows get the maximum length and rendering
 * given at construction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using MVP;


namespace ElreVio.Visualization.Presenters
{
	internal sealed class ListStringEditorPresenter : BaseViewModel, IPropertyListEditorController
	{
		private readonly BindingList<StringListItemViewModel> _stringCollection;
		private readonly DisplayBaseRendering _displayRendering;
		private readonly int _maxLength;
		public IList DataCollection
		{
			get
			{
				return _stringCollection;
			}
		}
		
		public object NullDataValue
		{
			get
			{
				return null;
			}
		}
		public ListStringEditorPresenter(BindingList<StringListItemViewModel> stringCollection, DisplayBaseRendering displayRendering, int maxLength)
		{
			_stringCollection = stringCollection;
			_displayRendering = displayRendering;
			_maxLength = maxLength;
			// Renumbering on ListChanged covers adds, removals and moves made by any code that
			// holds the list, not only by this presenter.
			_stringCollection.ListChanged += OnStringCollectionListChanged;
		}
		
		private void OnStringCollectionListChanged(object sender, ListChangedEventArgs listChangedEventArgs)
		{
			RecalculateNumbers();
		}
		
		public void AddNewItem()
		{
			// Number is set to the current count, which is the index the item takes once appended;
			// the ListChanged handler then renumbers anyway.
			_stringCollection.Add(new StringListItemViewModel(_maxLength, _displayRendering){Value = null, Number = (ushort)_stringCollection.Count});
		}
		
		public bool IsPropertyBasic(object dataBound, string propertyName)
		{
			// Only the Value column counts as basic, and the name comparison is case-sensitive.
			return string.Equals("Value", propertyName, StringComparison.InvariantCulture);
		}
		internal void RecalculateNumbers()
		{
			for (ushort num = 0; num < _stringCollection.Count; num++)
			{
				_stringCollection[num].Number = num;
			}
		}
		public void InsertRow(int index, object rowData)
		{
			StringListItemViewModel stringListItemViewModel = rowData as StringListItemViewModel;
			if (stringListItemViewModel == null)
			{
				
				throw new InvalidOperationException();
			}
			// A move is remove-then-insert, so index refers to the list after removal: moving the
			// first of [A, B, C] to index 2 gives [B, C, A]. Data that is not a
			// StringListItemViewModel, or not in the list, throws InvalidOperationException.
			if (!_stringCollection.Remove(stringListItemViewModel))
			{
				
				throw new InvalidOperationException();
			}
			_stringCollection.Insert(index, stringListItemViewModel);
		}
		
		public IEnumerable<object> GetColumns()
		{
			string propertyName = "Number";
			yield return new DataGridViewTextBoxColumn
			{
				DefaultCellStyle = 
				{
					Alignment = DataGridViewContentAlignment.MiddleCenter
				},
				DataPropertyName = propertyName,
				Name = GetDisplayName(propertyName)
			};
			propertyName = "Value";
			yield return new DataGridViewTextBoxColumn
			{
				DefaultCellStyle = 
				{
					Alignment = DataGridViewContentAlignment.MiddleLeft
				},
				DataPropertyName = propertyName,
				Name = GetDisplayName(propertyName)
			};
			propertyName = "Size";
			yield return new DataGridViewTextBoxColumn
			{
				DefaultCellStyle = 
				{
					Alignment = DataGridViewContentAlignment.MiddleCenter
				},
				DataPropertyName = propertyName,
				Name = GetDisplayName(propertyName)
			};
			yield break;
		}
		private static string GetDisplayName(string propertyName)
		{
			System.Reflection.PropertyInfo property = typeof(StringListItemViewModel).GetProperty(propertyName);
			// Falls back to the raw property name when the property does not exist or has no
			// DisplayNameAttribute.
			DisplayNameAttribute displayNameAttribute = property?.GetCustomAttributes(true).OfType<DisplayNameAttribute>().FirstOrDefault<DisplayNameAttribute>();
			if (displayNameAttribute == null)
			{
				return propertyName;
			}
			return displayNameAttribute.DisplayName;
		}
	}
}
