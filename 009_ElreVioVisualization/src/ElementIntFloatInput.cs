/*
 * Defines a diagram element that shows a numeric input field bound to an integer or float
 * variable, with a text label before and after it. The constructors and FromSnapshot create the
 * rendering and size it from the Length property. AttachToEvents then wires property handlers, so
 * that changing the variable type runs ApplyPropertyVariableType, which brings decimal places,
 * min/max ranges and signs count into line and then redraws. GetVisualObject turns the current
 * property values into a group of label, text box and label visual objects. It picks the text box
 * id and field length from the variable type and decimal places. GetState and SetState push and
 * pop the bound variable around the base state in mirrored order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Nevron.Diagram;
using Nevron.GraphicsCore;
using Owen.ExternalInterfaces;
using Owen.General;
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.Exceptions;
using Owen.ProgrammableRelay.Interfaces;
using Owen.ProgrammableRelay.VisualStructures;
using ElreVio.Visualization.Elements.ElementProperties;
using ElreVio.Visualization.Enums;
using ElreVio.Visualization.Factories;
using ElreVio.Visualization.Properties;
using Resources = ElreVio.Visualization.Properties.Resources;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Besides being a control element, it exposes its bound variable through
    /// IVariableDescriptorContainer so outside code can read or replace it.
    /// </summary>
    [Serializable]
    internal sealed class ElementIntFloatInput : ControlElement, IVariableDescriptorContainer
    {
        internal const string TypeName = nameof(ElementIntFloatInput);

        /// <summary>
        /// Lower clamp for integer min/max values, and the decimal-places value forced when the
        /// variable type is Integer.
        /// </summary>
        internal const int MinIntegerValue = 0;

        /// <summary>
        /// Names passed to GetProperty to find this element's properties.
        /// </summary>
        internal const string PropertyVariable = "Variable";
        
        internal const string PropertyVariableType = "VariableType";
        
        internal const string PropertyTextBefore = "TextBefore";
        
        internal const string PropertyTextAfter = "TextAfter";

        internal const string PropertySignsCount = "SignsCount";
        
        internal const string PropertyDecimalPlaces = "DecimalPlaces";

        internal const string PropertyEditable = "Editable";

        internal const string PropertyRangeControl = "RangeControl";
        
        internal const string PropertyMinValue = "MinValue";

        internal const string PropertyMaxValue = "MaxValue";

        /// <summary>
        /// Text box ids written into the built visual object; GetTextBoxIdByVariableType picks one
        /// from the variable type and whether decimal places are exactly zero.
        /// </summary>
        private const int IntegerTextBoxId = 81;

        private const int FloatTextBoxId = 82;

        private const int FloatNoDecimalPlacesTextBoxId = 83;

        /// <summary>
        /// Bounds on the float field length checked in ApplyPropertyVariableType, where length is
        /// signs count plus 2: 4 means a signs count of at least 2, 9 means at most 7.
        /// </summary>
        private const int MinimumFloatLength = 4;

        private const int MaximumFloatLength = 9;

        /// <summary>
        /// Signs count restored when a float field would be shorter than MinimumFloatLength.
        /// </summary>
        private const int DefaultFloatSignsCount = 2;
        
        public ElementIntFloatInput() { } //For correct deserialization

        /// <summary>
        /// Sets group name and title from resources, creates the rendering, then sizes it from the
        /// Length property's current value.
        /// </summary>
        public ElementIntFloatInput(DisplayBaseRendering display, IEnumerable<PropertyElementFactory> properties)
            : base(display, properties)
        {
            _groupName = Resources.String3;
            _title = Resources.String44;

            _rendering = new IntFloatInputRendering(this);

            BasePropertyElement result = GetProperty(PropertyLength);
            SetCountSymbols(Convert.ToInt32(result.Value));
        }

        /// <summary>
        /// Unlike the public constructor it sets no group name or title and attaches no handlers;
        /// FromSnapshot attaches them after restoring style and primitives.
        /// </summary>
        private ElementIntFloatInput(ControlElementSnapshot snapshot, DisplayBaseRendering displayRendering) : base(snapshot, displayRendering)
        {
            _rendering = new IntFloatInputRendering(this);

            BasePropertyElement result = GetProperty(PropertyLength);
            SetCountSymbols(Convert.ToInt32(result.Value));
        }

        /// <summary>
        /// Handlers are attached last, after the style and the snapshot's primitives are in place.
        /// </summary>
        internal static ElementIntFloatInput FromSnapshot(ControlElementSnapshot snapshot, DisplayBaseRendering displayRendering)
        {
            var result = new ElementIntFloatInput(snapshot, displayRendering);
            result.InitializeStyle(EditorPaletteUIStyle.AbilityMask);
            result.InitializePrimitivesBySnapshot(snapshot.ElementSnapshot);
            result.AttachToEvents();
            return result;
        }

        /// <summary>
        /// Draws the rendering onto the display and applies the palette style before wrapping this
        /// element in a Nevron master titled with _title.
        /// </summary>
        public override NMaster CreateMaster()
        {
            _display.Draw(_rendering);
            InitializeStyle(EditorPaletteUIStyle.AbilityMask);
            return new NMaster(this, NGraphicsUnit.Pixel, _title, Resources.String43);
        }

        /// <summary>
        /// The variable-type and variable handlers below are lambdas, so they cannot later be
        /// unsubscribed by reference.
        /// </summary>
        protected override void AttachToEvents()
        {
            base.AttachToEvents();

            BasePropertyElement propVariable = GetProperty(PropertyVariable);
            GetProperty(PropertySignsCount).ValueChanged += OnPropertyValueChanged;
            GetProperty(PropertyDecimalPlaces).ValueChanged += OnDecimalPlacesChanged;
            GetProperty(PropertyTextBefore).ValueChanged += OnPropertyValueChanged;
            GetProperty(PropertyTextAfter).ValueChanged += OnPropertyValueChanged;
            GetProperty(PropertyRangeControl).ValueChanged += OnRangeControlChanged;
            GetProperty(PropertyLength).ValueChanged += OnSymbolCountChanged;
            var propertyVariableType = GetProperty(PropertyVariableType);
            // Before the type changes, and only if a variable is already bound, the user is asked
            // to confirm; Yes resets the binding to its default so the new type can apply, any
            // other answer cancels the change.
            propertyVariableType.ValueChanging += (sender, args) =>
            {
                if (!(propVariable.Value is IVariableDescriptor))
                    return;
                if (((IShowingMessage)GetHost()).ShowMessage(String.Format(Resources.VariableTypeWarning, propVariable.Value),
                        MessageBoxButtons.YesNo, OwenSystemImages.Exclamation, null, null) ==
                    DialogResult.Yes)
                {
                    propVariable.Value = propVariable.DefaultValue;
                    return;
                }

                args.Canceled = true;
            };
            // After a type change the dependent properties are reconciled and the view redrawn;
            // binding a new variable reapplies the type rules without a redraw.
            propertyVariableType.ValueChanged += (a, b) =>
            {
                ApplyPropertyVariableType();
                UpdateDisplayedText();
            };
            propVariable.ValueChanged += (a, b) => { ApplyPropertyVariableType(); };
        }

        /// <summary>
        /// Makes dependent properties agree with the chosen type. Integer: variable and min/max
        /// become unsigned 32-bit, decimal places are fixed at 0 and read-only, min is clamped to
        /// at least 0 and max to between 0 and GetIntegerMaximumValue. Float: variable and min/max
        /// become Float, decimal places reset to 1 and become editable, and signs count is clamped.
        /// Any other type throws NotSupportedException.
        /// </summary>
        private void ApplyPropertyVariableType()
        {
            BasePropertyElement propVariable = GetProperty(PropertyVariable);
            var propertyDecimalPlaces = (PropertyDecimalPlaces)GetProperty(PropertyDecimalPlaces);
            var propVariableType = (PropertyConstantEnum<BindingVariableType>)GetProperty(PropertyVariableType);
            var variableType = Convert.ToByte(propVariableType.Value);
            BasePropertyElement propMinValue = GetProperty(PropertyMinValue);
            BasePropertyElement propMaxValue = GetProperty(PropertyMaxValue);
            switch ((BindingVariableType)variableType)
            {
                case BindingVariableType.Integer:
                    propVariable.TypeProperty = VariableType.Unsigned32;
                    propertyDecimalPlaces.Value = MinIntegerValue;
                    propertyDecimalPlaces.Auto = false;
                    propertyDecimalPlaces.IsReadOnly = true;
                    uint maxRange = GetIntegerMaximumValue();
                    propMinValue.TypeProperty = VariableType.Unsigned32;
                    // Going through double lets negative stored values be clamped before the cast
                    // to uint; a min of -5 becomes 0.
                    propMinValue.Value = (uint)Math.Max(Math.Max(Convert.ToDouble(propMinValue.Value), MinIntegerValue), MinIntegerValue);
                    propMaxValue.TypeProperty = VariableType.Unsigned32;
                    // Example: a max of 70000 with GetIntegerMaximumValue returning 65535 becomes
                    // 65535; a max of -3 becomes 0.
                    propMaxValue.Value = (uint)Math.Min(Math.Max(Convert.ToDouble(propMaxValue.Value), MinIntegerValue), maxRange);
                    break;
                case BindingVariableType.Float:
                    var propertySignsCount = (PropertyConstantValue)GetProperty(PropertySignsCount);
                    byte signsCount = Convert.ToByte(propertySignsCount.Value);
                    // Float length counts two extra symbols: signs count 1 gives 3, below
                    // MinimumFloatLength, so it is reset to 2; signs count 8 gives 10, above
                    // MaximumFloatLength, so it becomes 7.
                    signsCount = (byte)(signsCount + 2);
                    propVariable.TypeProperty = VariableType.Float;
                    propertyDecimalPlaces.Value = 1;
                    propertyDecimalPlaces.IsReadOnly = false;
                    propMinValue.TypeProperty = VariableType.Float;
                    propMaxValue.TypeProperty = VariableType.Float;
                    if (signsCount < MinimumFloatLength)
                    {
                        // The corrected value is then announced through OnPropertyChanged for the
                        // signs count property.
                        propertySignsCount.SetValue(DefaultFloatSignsCount, false);
                        OnPropertyChanged(PropertySignsCount);
                    }else if (signsCount > MaximumFloatLength)
                    {
                        propertySignsCount.SetValue(MaximumFloatLength - 2, false);
                        OnPropertyChanged(PropertySignsCount);
                    }

                    break;
                default:
                    propertyDecimalPlaces.IsReadOnly = false;
                    throw new NotSupportedException(String.Format(Resources.TypeNotSupported, propVariableType.VariableType));
            }
        }

        private void OnDecimalPlacesChanged(object sender, PropertyValueEventArgs e)
        {
            UpdateDisplayedText();
        }

        /// <summary>
        /// Min and max are editable only while range control is on; changes that come from a
        /// variable binding are ignored.
        /// </summary>
        private void OnRangeControlChanged(object sender, PropertyValueEventArgs e)
        {
            if (e.IsVariableBinding)
                return;
            var propertyNumeric = (BasePropertyElement)sender;
            var value = !Convert.ToBoolean(propertyNumeric.Value);
            GetProperty(PropertyMinValue).IsReadOnly = value;
            GetProperty(PropertyMaxValue).IsReadOnly = value;
        }

        /// <summary>
        /// Redraws this element and refreshes every view of the drawing.
        /// </summary>
        private void UpdateDisplayedText()
        {
            Redraw();
            Drawing.SmartRefreshAllViews();
        }

        /// <summary>
        /// Builds one group holding X/Y coordinates and a marker decorator over the before label,
        /// the input text box and the after label. Auto decimal places are passed on as -1, which
        /// for a float selects FloatTextBoxId, adds 2 symbols and leaves out the DecimalPlaces
        /// binding.
        /// </summary>
        internal override IEnumerable<VisualBaseProperty> GetVisualObject(ISeries200BuilderFacade buildingFacade)
        {
            BasePropertyElement coordinateX = GetProperty(PropertyCoordinateX);
            BasePropertyElement coordinateY = GetProperty(PropertyCoordinateY);

            BasePropertyElement textBefore = GetProperty(PropertyTextBefore);
            BasePropertyElement textAfter = GetProperty(PropertyTextAfter);
            BasePropertyElement minValue = GetProperty(PropertyMinValue);
            BasePropertyElement maxValue = GetProperty(PropertyMaxValue);
            BasePropertyElement editable = GetProperty(PropertyEditable);
            BasePropertyElement signsCount = GetProperty(PropertySignsCount);
            var decimalPlaces = (PropertyDecimalPlaces)GetProperty(PropertyDecimalPlaces);
            BasePropertyElement variable = GetProperty(PropertyVariable);
            var propertyVariableType = (PropertyConstantEnum<BindingVariableType>)GetProperty(PropertyVariableType);
            var realDecimalPlaces = decimalPlaces.Auto
                ? -1
                : Convert.ToInt32(decimalPlaces.Value);
            int textBoxId = GetTextBoxIdByVariableType((BindingVariableType)Enum.ToObject(typeof(BindingVariableType), Convert.ToInt32(propertyVariableType.Value)), realDecimalPlaces);
            var typeVariable = (BindingVariableType)Convert.ToByte(((PropertyConstantEnum<BindingVariableType>)GetProperty(PropertyVariableType)).Value);
            // A bound descriptor whose own type conflicts with the selected type aborts the build;
            // if no reference from the descriptor to this element is found,
            // InvalidOperationException is thrown instead.
            if (variable.Value is IVariableDescriptor descriptor && IsVariableTypeNotCompatible(descriptor.TypeVariable, typeVariable))
                throw new InvalidReferenceException(descriptor.FindReferenceByTarget(this) ?? throw new InvalidOperationException(), descriptor);
            var lengthField = Convert.ToInt32(signsCount.Value);
            // Example: signs count 5 gives 5 for Integer, 6 for Float with 0 decimal places, 7 for
            // Float with 2 or auto decimal places.
            object length = GetSymbolsCountByVariableType(typeVariable, realDecimalPlaces, lengthField);
            // Label texts are encoded with the display's code page so the bytes match the
            // display's character set.
            Encoding encoding = Encoding.GetEncoding(_display.DisplayDescriptor.CodePage);

            var insideProperties = new List<VisualBaseProperty>
            {
                variable.GetBinding(VisualVariableID.ValueVariable, buildingFacade),
                minValue.GetBinding(VisualVariableID.MinValue, buildingFacade),
                maxValue.GetBinding(VisualVariableID.MaxValue, buildingFacade),
                editable.GetBinding(VisualVariableID.Editable, buildingFacade),
                BasePropertyElement.GetBinding(VisualVariableID.VariableLength, length, signsCount.TypeProperty, buildingFacade),
            };

            if (!decimalPlaces.Auto)
                insideProperties.Add(decimalPlaces.GetBinding(VisualVariableID.DecimalPlaces, buildingFacade));
            
            yield return new GroupVisualObject(
                coordinateX.GetBinding(VisualVariableID.CoordinateX, buildingFacade),
                coordinateY.GetBinding(VisualVariableID.CoordinateY, buildingFacade),
                new MarkerDecoratorVisualObject(3,
                    new LabelVisualObject(BasePropertyElement.GetBinding(VisualVariableID.LabelString, encoding.GetBytes(textBefore.Value.ToString()), textBefore.TypeProperty, buildingFacade)),
                    new TextBoxVisualObject(textBoxId, insideProperties),
                    new LabelVisualObject(BasePropertyElement.GetBinding(VisualVariableID.LabelString, encoding.GetBytes(textAfter.Value.ToString()), textAfter.TypeProperty, buildingFacade)))
            );
        }

        /// <summary>
        /// True when the variable's actual type cannot back the binding type: unsigned 8, 16 and 32
        /// fit only Integer, Float fits only Float, Unknown fits either; Bit and any other type
        /// throw.
        /// </summary>
        private static bool IsVariableTypeNotCompatible(VariableType variableType, BindingVariableType bindingVariableType)
        {
            switch (variableType)
            {
                case VariableType.Unknown:
                    return false;
                case VariableType.Bit:
                    throw new NotSupportedException();
                case VariableType.Unsigned16:
                case VariableType.Unsigned32:
                case VariableType.Unsigned8:
                    return bindingVariableType != BindingVariableType.Integer;
                case VariableType.Float:
                    return bindingVariableType != BindingVariableType.Float;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The copy gets a new rendering bound to itself instead of keeping the source's.
        /// </summary>
        public override object Clone()
        {
            var result = (ElementIntFloatInput)base.Clone();
            result._rendering = new IntFloatInputRendering(result);

            return result;
        }

        /// <summary>
        /// Reports true without reading the program items.
        /// </summary>
        protected override bool UpdateFromVariable(IEnumerable<Owen.Compiling.ProgramItem> programItems)
        {
            return true;
        }

        /// <summary>
        /// The variable goes on top of the base state, so SetState must pop it first before the
        /// base restores its part.
        /// </summary>
        public override void GetState(Stack<object> stack)
        {
            base.GetState(stack);

            BasePropertyElement propVariable = GetProperty(PropertyVariable);
            stack.Push(propVariable.Value);
        }

        public override void SetState(Stack<object> stack)
        {
            BasePropertyElement propVariable = GetProperty(PropertyVariable);
            propVariable.Value = stack.Pop();
            base.SetState(stack);
        }

        /// <summary>
        /// Upper bound for integer ranges: the bound variable's own maximum if it exposes a value
        /// range, otherwise uint.MaxValue, including when unbound.
        /// </summary>
        internal uint GetIntegerMaximumValue()
        {
            BasePropertyElement propVariable = GetProperty(PropertyVariable);
            if (propVariable == null)
                throw new InvalidOperationException();
            if (!(propVariable.Value is IVariableValueRange variableWithRanges))
                return uint.MaxValue;
            return variableWithRanges.GetMaximumValue<uint>();
        }

        /// <summary>
        /// Yields the bound variable if one is set; yields nothing when unbound.
        /// </summary>
        public IEnumerable<IVariableDescriptor> GetVariableDescriptors()
        {
            var variableBase = GetProperty(PropertyVariable)?.Value as IVariableDescriptor;
            if (variableBase != null)
                yield return variableBase;
        }

        /// <summary>
        /// propertyName is not read; the descriptor goes to the Variable property whenever that
        /// property exists.
        /// </summary>
        public void SetVariableDescriptor(string propertyName, IVariableDescriptor variableDescriptor)
        {
            BasePropertyElement propVariable = GetProperty(PropertyVariable);
            if (propVariable != null)
                propVariable.Value = variableDescriptor;
        }

        /// <summary>
        /// A float with exactly 0 decimal places gets its own id; auto (-1) or any positive count
        /// uses FloatTextBoxId. Other types throw.
        /// </summary>
        private static int GetTextBoxIdByVariableType(BindingVariableType variableType, int decimalPlaces)
        {
            switch (variableType)
            {
                case BindingVariableType.Integer:
                    return IntegerTextBoxId;
                case BindingVariableType.Float:
                    if (decimalPlaces == 0)
                        return FloatNoDecimalPlacesTextBoxId;

                    return FloatTextBoxId;
            }

            throw new NotSupportedException(String.Format(Resources.TypeNotSupported, variableType));
        }

        /// <summary>
        /// Integer uses the signs count as is; float adds 1 when decimal places are 0 and 2
        /// otherwise, including auto (-1).
        /// </summary>
        private static int GetSymbolsCountByVariableType(BindingVariableType variableType, int decimalPlaces, int signsCount)
        {
            switch (variableType)
            {
                case BindingVariableType.Integer:
                    return signsCount;
                case BindingVariableType.Float:
                    if (decimalPlaces == 0)
                        return signsCount + 1;

                    return signsCount + 2;
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
