/*
 * A design-time text shape that shows one string from a list, chosen at runtime by an index value,
 * with no way for the device user to change it. Construction sizes the shape in symbols from
 * Length. FromSnapshot restores a saved element in a fixed order: build, style, primitives, then
 * handlers. At build time, one combo box visual is produced whose editable flag is the constant 0.
 * That visual also carries the X and Y bindings, the strings encoded in the display's code page,
 * and the list property's index binding. GetState and SetState keep the list property's value on
 * the state stack shared with the base class.
 */
using _PropertyVariable = ElreVio.Visualization.Elements.ElementProperties.PropertyVariable;
using _PropertyListString = ElreVio.Visualization.Elements.ElementProperties.PropertyListString;
using _BasePropertyElement = ElreVio.Visualization.Elements.ElementProperties.BasePropertyElement;
using _Label = Nevron.Diagram.NLabel;
using Nevron.Diagram;
using Nevron.GraphicsCore;
using Owen.Compiling;
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.Exceptions;
using Owen.ProgrammableRelay.Interfaces;
using Owen.ProgrammableRelay.VisualStructures;
using System;
using System.Collections.Generic;
using System.Text;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Представляет динамический текст, который представляет собой список строк.
    /// Отображает строку с индексом, соответствующим значению переменной.
    /// </summary>
    [Serializable]
    internal sealed class ElementDynamicText : ControlElement, IVariableDescriptorContainer
    {
        internal const string TypeName = nameof(ElementDynamicText);

        /// <summary>
        /// One property named "Variable" plays two roles: GetVisualObject casts it to
        /// _PropertyListString for the strings, and GetVariableDescriptors reads its Value as the
        /// index variable.
        /// </summary>
        internal const string PropertyIndex = "Variable";

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ElementDynamicText"/>.
        /// Применяется для <see cref="ControlFactory{T}"/>.
        /// </summary>
        public ElementDynamicText() { }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ElementDynamicText"/>.
        /// Применяется DisplayFactory.
        /// Отрисовывает элемент на вкладке Выборка элементов.
        /// </summary>
        /// <param name="display">Элемент, наследуемый от <see cref="Nevron.Diagram.NDiagramBase"/>.</param>
        /// <param name="properties">Список классов свойств, при выборе элемента на вкладке Выборка элементов, а также из БД.</param>
        public ElementDynamicText(
            DisplayBaseRendering display,
            IEnumerable<Factories.PropertyElementFactory> properties)
            : base(display, properties)
        {
            // _title is reused as the master's name in CreateMaster.
            _groupName = Properties.Resources.String3;
            _title = Properties.Resources.String52;
            _rendering = new DynamicTextRendering(this);

            // The Length value is converted to an integer symbol count; for example, 10 makes a
            // shape 10 symbols wide.
            BasePropertyElement width = GetProperty(PropertyLength);
            SetCountSymbols(Convert.ToInt32(width.Value));
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ElementDynamicText"/>.
        /// Применяется на стадии создания нового <see cref="DisplayDocument"/>.
        /// Восстанавливает свойства созданного элемента.
        /// </summary>
        /// <param name="snapshot">Копия текущего объекта, являющегося производным классом от <see cref="BaseElementSnapshot"/>.</param>
        /// <param name="displayRendering">Отрисовывает выбираемый элемент.</param>
        private ElementDynamicText(ControlElementSnapshot snapshot, DisplayBaseRendering displayRendering)
            : base(snapshot, displayRendering)
        {
            // A renderer bound to this instance; Clone swaps in a fresh one for copies.
            _rendering = new DynamicTextRendering(this);
            BasePropertyElement width = GetProperty(PropertyLength);
            SetCountSymbols(Convert.ToInt32(width.Value));
        }

        /// <summary>
        /// Handlers are attached only after the snapshot has been fully applied to the element.
        /// </summary>
        internal static ElementDynamicText FromSnapshot(
            ControlElementSnapshot snapshot,
            DisplayBaseRendering displayRendering)
        {
            var element = new ElementDynamicText(snapshot, displayRendering);
            // Uses the same ability mask as CreateMaster, so restored shapes and new shapes match.
            element.InitializeStyle((AbilitiesMask)1288);

            element.InitializePrimitivesBySnapshot(snapshot.ElementSnapshot);
            element.AttachToEvents();
            return element;
        }

        /// <inheritdoc/>
        public override NMaster CreateMaster()
        {
            // The element is drawn before style is applied and before it is wrapped as a master.
            _display.Draw(_rendering);
            InitializeStyle((AbilitiesMask)1288);

            return new NMaster(
                this, NGraphicsUnit.Pixel,
                _title, Properties.Resources.String51);
        }

       
        /// <inheritdoc/>
        protected override void AttachToEvents()
        {
            base.AttachToEvents();
            // Only Length is subscribed here, to resize the shape; other visible changes come
            // through Refresh.
            GetProperty(PropertyLength).ValueChanged += OnSymbolCountChanged;
        }
        #region Implementation - IOnlyRenderable
        internal override void Refresh()
        {
            // The shape is redrawn first and then all views of the drawing are refreshed, so the
            // new string shows.
            Redraw();
            base.Drawing.SmartRefreshAllViews();
        }
        #endregion

        #region Infrastructure - IPrimitiveAssignable

        /// <inheritdoc/>
        public override object Clone()
        {
            // Without a new renderer, the copy would draw through one tied to the original
            // element.
            var clone  =(ElementDynamicText)base.Clone();
            clone._rendering = new DynamicTextRendering(clone);
            return clone;
        }
        #endregion

        #region Implementation - IUpdatedElement

        /// <inheritdoc/>
        protected override bool UpdateFromVariable(IEnumerable<ProgramItem> programItems)
        {
            return true;
        }
        #endregion

        #region IStatable

        /// <inheritdoc/>
        public override void GetState(Stack<object> stack)
        {
            // Pushes the base state before the list property's value, so SetState must pop this
            // value first and then hand the stack to the base.
            base.GetState(stack);

            var propertyDynamicText = GetProperty(PropertyIndex);
            stack.Push(propertyDynamicText.Value);
        }

        /// <inheritdoc/>
        public override void SetState(Stack<object> stack)
        {
            GetProperty(PropertyIndex).Value = stack.Pop();
            base.SetState(stack);
        }
        #endregion

        #region IUpdatedElement

        internal override IEnumerable<VisualBaseProperty> GetVisualObject(ISeries200BuilderFacade buildingFacade)
        {
            var propertyCoordinateX = GetProperty(PropertyCoordinateX);
            var propertyCoordinateY = GetProperty(PropertyCoordinateY);
            // The cast throws InvalidCastException if "Variable" is not a list-string property.
            var array = (_PropertyListString)GetProperty(PropertyIndex);

            var lst = new List<byte>();
            // Item strings are encoded with the display's code page, and GetEncoding throws for an
            // unknown code page.
            var encoding = Encoding.GetEncoding(_display.DisplayDescriptor.CodePage);
            foreach (var item in array.StringList.Values)
            {
                lst.AddRange(encoding.GetBytes(item));
                lst.Add(0);
            }
            // This reuses the combo box visual, but Editable is the constant 0, so the device only
            // shows the item and does not let it be changed. For a list {"Stop","Run","Fault"}, an
            // index of 2 shows "Fault".
            yield return new ComboBoxVisualObject(new VisualBaseProperty[]
                {
                    new ConstantProperty((uint)VisualBaseProperty.BindingId.Editable,0,VariableType.TUINT32),
                    propertyCoordinateX.GetBinding((uint)VisualBaseProperty.BindingId.CoordinateX, buildingFacade),
                    propertyCoordinateY.GetBinding((uint)VisualBaseProperty.BindingId.CoordinateY, buildingFacade),

                    BasePropertyElement.GetBinding((uint)VisualBaseProperty.BindingId.TextList,
                        NativeMethods.StringsToBytes(array.StringList.Values,encoding),VariableType.TSTRING_ARRAY, buildingFacade),

                    array.GetBinding((uint)VisualBaseProperty.BindingId.ListIndex, buildingFacade)
                });
        }

        #region Implementation - IVariableDescriptorContainer

        /// <inheritdoc/>
        public IEnumerable<IVariableDescriptor> GetVariableDescriptors()
        {
            // Produces an empty sequence when the property is missing or holds no descriptor, and
            // otherwise exactly one descriptor.
            var variableDescriptor = GetProperty(PropertyIndex)?.Value as IVariableDescriptor;

            if (variableDescriptor != null)
            {
                yield return variableDescriptor;
            }
        }

        /// <inheritdoc/>
        public void SetVariableDescriptor(string propertyName, IVariableDescriptor variableDescriptor)
        {
            // propertyName is not consulted; the descriptor is always stored in the "Variable"
            // property, and nothing happens when that property is missing.
            BasePropertyElement property = GetProperty(PropertyIndex);
            if (property == null)
                return;

            property.Value = variableDescriptor;
        }
        #endregion

        #endregion
    }
}
