/*
 * Tree node and property-grid view model for one screen, wrapping a ScreenDevice and its
 * ScreenBaseShape. A rename passes validation, whose messages are exposed via IDataErrorInfo, and
 * a cancellable NameChanging event before it reaches the device. The device's title and
 * modification events come back as PropertyChanged. Instances are created only through
 * ScreenViewModelBuilder, and the class also gathers the variable descriptors bound by the
 * screen's control elements and the shape's transitions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using ElreVio.Visualization.Domain;
using ElreVio.Visualization.Helper;
using ElreVio.Visualization.Properties;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.General;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Presenters
{
	internal sealed class ScreenViewModel : BaseVisualizationItemViewModel, IEquatable<ScreenDevice>, IDataErrorInfo
	{
		/// <summary>
		/// Construct the builder, call SetDefaultCommand at most once and AddContextMenuCommands
		/// any number of times, then Build. Build returns the same instance each time, so later
		/// builder calls still change it.
		/// </summary>
		public sealed class ScreenViewModelBuilder
		{
			private readonly ScreenViewModel _screenViewModel;
			public ScreenViewModelBuilder(ScreenDevice screenDevice, ScreenBaseShape screenShape, ITreeNodeDescription parent, IHostContract host)
			{
				_screenViewModel = new ScreenViewModel(screenDevice, screenShape, parent);
			}
			public ScreenViewModelBuilder SetDefaultCommand(ITreeNodeCommand command)
			{
				_screenViewModel.DefaultCommand = command;
				return this;
			}
			public ScreenViewModelBuilder AddContextMenuCommands(params ICommandDescription[] commandDescriptions)
			{
				_screenViewModel.ContextMenuCommands.AddRange(commandDescriptions);
				return this;
			}
			public ScreenViewModel Build()
			{
				return _screenViewModel;
			}
		}
		public event Action<object, ActionEventArgs<string>> NameChanging;
		private readonly ScreenDevice _screenDevice;
		private readonly ITreeNodeDescription _parent;
		private readonly List<ICommandDescription> _contextMenuCommands;
		private readonly BindingList<ITreeNodeDescription> _children;
		private readonly ScreenBaseShape _shape;
		/// <summary>
		/// Maps property name to validation message; only "Name" is ever written here.
		/// </summary>
		private readonly Dictionary<string, string> _errors;
		[Browsable(false)]
		public ScreenBaseShape Shape
		{
			get
			{
				return _shape;
			}
		}
		[Browsable(false)]
		public bool IsModified
		{
			get
			{
				return _screenDevice.IsModified;
			}
		}
		
		
		
		[Browsable(false)]
		public ITreeNodeCommand DefaultCommand
		{
			get
			{
				return _defaultCommand;
			}
			set
			{
				// The check reads the current value, so only the first assignment works and a
				// second throws InvalidOperationException. A null first assignment throws
				// ArgumentNullException and leaves the empty command in place.
				if (!ReferenceEquals(_defaultCommand, EmptyTreeNodeCommand.Instance))
				{
					
					throw new InvalidOperationException();
				}
				_defaultCommand = value ?? throw new ArgumentNullException(nameof(value));
			}
		}
		
		[Browsable(false)]
		public List<ICommandDescription> ContextMenuCommands
		{
			get
			{
				return _contextMenuCommands;
			}
			set
			{
				if (value == null)
				{
					
					throw new ArgumentNullException(nameof(value));
				}
				else
				{
					_contextMenuCommands.Clear();
					_contextMenuCommands.AddRange(value);
					return;
				}
			}
		}
		[MyCategory("String1")]
		[MyDisplayName("String2")]
		public string Name
		{
			get
			{
				return _screenDevice.Title;
			}
			set
			{
				// A blank name is recorded as an error and the old title stays; the grid reads the
				// message back through the indexer.
				if (string.IsNullOrWhiteSpace(value))
				{
					_errors["Name"] = Resources.ScreenNameMustNotBeEmpty;
					return;
				}
				_errors.Remove("Name");
				// Listeners are asked only when the title really changes (current-culture
				// comparison). An equal value skips the event but is still reassigned and still
				// raises Text.
				if (!string.Equals(_screenDevice.Title, value, StringComparison.CurrentCulture) && !FireNameChanging(value))
				{
					return;
				}
				_screenDevice.Title = value;
				OnPropertyChanged("Text");
			}
		}
		/// <summary>
		/// By the component-model ShouldSerialize naming pattern, this reports Name as never
		/// needing persistence.
		/// </summary>
		private bool ShouldSerializeName()
		{
			return false;
		}
		private ITreeNodeCommand _defaultCommand = EmptyTreeNodeCommand.Instance;
		private ScreenViewModel(ScreenDevice screenDevice, ScreenBaseShape shape, ITreeNodeDescription parent)
		{
			_screenDevice = screenDevice;
			_shape = shape;
			_parent = parent ?? throw new ArgumentNullException(nameof(parent));
			_children = new BindingList<ITreeNodeDescription>();
			_contextMenuCommands = new List<ICommandDescription>();
			_errors = new Dictionary<string, string>();
			// Device events are passed on as PropertyChanged so bound tree and grid views refresh
			// after changes made elsewhere.
			screenDevice.TitleScreenChanged += delegate
			{
				OnPropertyChanged("Text");
			};
			screenDevice.Modified += delegate
			{
				OnPropertyChanged("IsModified");
			};
		}
		/// <summary>
		/// With no subscribers the rename is allowed; otherwise a handler that sets Canceled vetoes
		/// it.
		/// </summary>
		private bool FireNameChanging(string newValue)
		{
			Action<object, ActionEventArgs<string>> nameChanging = NameChanging;
			if (nameChanging == null)
			{
				return true;
			}
			ActionEventArgs<string> actionEventArgs = new ActionEventArgs<string>(newValue);
			nameChanging(this, actionEventArgs);
			return !actionEventArgs.Canceled;
		}
		
		
		
		[Browsable(false)]
		public override string Text
		{
			get
			{
				return _screenDevice.Title;
			}
			set
			{
				
				// Tree renames go through Name so they get the same validation and veto.
				Name = value;
			}
		}
		
		[Browsable(false)]
		public override Image Image
		{
			get
			{
				return Resources.Screen_16;
			}
		}
		
		[Browsable(false)]
		public override string Description
		{
			get
			{
				return _screenDevice.Description;
			}
		}
		
		[Browsable(false)]
		public override ITreeNodeDescription Parent
		{
			get
			{
				return _parent;
			}
		}
		
		[Browsable(false)]
		public ScreenDevice ScreenDevice
		{
			get
			{
				return _screenDevice;
			}
		}
		
		[Browsable(false)]
		public override BindingList<ITreeNodeDescription> Children
		{
			get
			{
				return _children;
			}
		}
		public override IEnumerable<ICommandDescription> GetContextMenuCommands()
		{
			return _contextMenuCommands;
		}
		public override ITreeNodeCommand GetDefaultCommand()
		{
			return _defaultCommand;
		}
		public override bool CanMoveTo(ITreeNodeDescription parent, int position)
		{
			// Screens may only be dropped under a loop; the position is not checked.
			return parent is LoopViewModel;
		}
		
		public override NDrawingDocument GetDocument()
		{
			return _screenDevice.ScreenDocument;
		}
		internal ScreenEditorProperty CreateScreenEditorProperty()
		{
			return new ScreenEditorProperty(_screenDevice);
		}
		
		[MyCategory("String1")]
		[MyDisplayName("String13")]
		public string EditableDescription
		{
			get
			{
				return _screenDevice.Description;
			}
			set
			{
				_screenDevice.Description = value;
				OnPropertyChanged("Description");
			}
		}
		private bool ShouldSerializeDescription()
		{
			return false;
		}
		public bool Equals(ScreenDevice other)
		{
			// Uses the static object.Equals, so a null on either side does not throw.
			return Equals(_screenDevice, other);
		}
		/// <summary>
		/// For each control element, every property value that is a variable descriptor drops its
		/// reference to that element. A descriptor bound by two properties of one element is asked
		/// twice.
		/// </summary>
		internal void RemoveAllVariableReferences()
		{
			foreach (IControlElement controlElement in _screenDevice.ScreenDocument.GetControlElements())
			{
				foreach (IVariableDescriptor variableDescriptor in GetVariableDescriptors(controlElement))
				{
					variableDescriptor.RemoveExternalReference(controlElement);
				}
			}
		}
		/// <summary>
		/// Lazy and not de-duplicated: a descriptor appears once per binding property across all
		/// control elements.
		/// </summary>
		internal IEnumerable<IVariableDescriptor> GetVariableDescriptors()
		{
			foreach (IControlElement element in _screenDevice.ScreenDocument.GetControlElements())
			{
				foreach (IVariableDescriptor variableDescriptor in GetVariableDescriptors(element))
				{
					yield return variableDescriptor;
				}
			}
			yield break;
		}
		private static IEnumerable<IVariableDescriptor> GetVariableDescriptors(IControlElement element)
		{
			return (from item in element.GetElementProperties()
				select item.Value).OfType<IVariableDescriptor>();
		}
		internal IEnumerable<TransitionToScreen> GetScreenTransitions()
		{
			return Shape.GetAllTransitions();
		}
		internal IEnumerable<TransitionToScreen> GetTransitionsFromScreen()
		{
			return Shape.GetTransitionsFromScreen();
		}
		public string this[string columnName]
		{
			get
			{
				string result;
				// Null means "no error" for that column to IDataErrorInfo consumers.
				if (!_errors.TryGetValue(columnName, out result))
				{
					return null;
				}
				return result;
			}
		}
		
		[Browsable(false)]
		public string Error
		{
			get
			{
				// Joins all messages with newlines and gives an empty string when there are none.
				return string.Join(Environment.NewLine, _errors.Select((KeyValuePair<string, string> item) => item.Value).ToArray());
			}
		}
	}
}
