using _PropertyDateTime = ElreVio.Visualization.Elements.ElementProperties.PropertyDateTime;
using Nevron.Diagram;
using Nevron.GraphicsCore;
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.Interfaces;
using Owen.ProgrammableRelay.VisualStructures;
using System;
using System.Collections.Generic;
using System.Text;
using Owen.Compiling;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Представляет часы реального времени.
    /// </summary>
    [Serializable]
    internal sealed class ElementClock : ControlElement
    {
        internal const string TypeName = nameof(ElementClock);

        /// <summary>
        /// The date property is stored under the shared key "Variable".
        /// </summary>
        internal const string PropertyDateTime = "Variable";

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ElementClock"/>.
        /// Применяется для <see cref="ControlFactory{T}"/>.
        /// </summary>
        public ElementClock() { }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ElementClock"/>.
        /// Применяется DisplayFactory.
        /// Отрисовывает элемент на вкладке Выборка элементов.
        /// </summary>
        /// <param name="display">Экран, к которому привязан выбираемый элемент.</param>
        /// <param name="properties">Список классов свойств, при выборе элемента на вкладке Выборка элементов, а также из БД.</param>
        public ElementClock(
            DisplayBaseRendering display,
            IEnumerable<Factories.PropertyElementFactory> properties)
            : base(display, properties)
        {
            _groupName = Properties.Resources.String3;
            _title = Properties.Resources.String58;
            _rendering = new ClockRendering(this);

            var clock = (_PropertyDateTime)GetProperty(PropertyDateTime);
            // Width is the length of the current date formatted with the display format, for
            // example "HH:mm:ss" gives 8 characters.
            int countSymbols = clock.DateTime.ToString(clock.DisplayFormat).Length;
            SetCountSymbols(countSymbols);
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ElementClock"/>.
        /// Применяется на стадии создания нового <see cref="DisplayDocument"/>.
        /// Восстанавливает свойства созданного элемента.
        /// </summary>
        /// <param name="snapshot">Копия текущего объекта, являющегося производным классом от <see cref="BaseElementSnapshot"/>.</param>
        /// <param name="displayRendering">Отрисовывает выбираемый элемент.</param>
        private ElementClock(ControlElementSnapshot snapshot, DisplayBaseRendering displayRendering)
            : base(snapshot, displayRendering)
        {
            _rendering = new ClockRendering(this);

            var clock = (_PropertyDateTime)GetProperty(PropertyDateTime);
            int countSymbols = clock.DateTime.ToString(clock.DisplayFormat).Length;
            SetCountSymbols(countSymbols);
        }

        internal static ElementClock FromSnapshot(
            ControlElementSnapshot snapshot,
            DisplayBaseRendering displayRendering)
        {
            var element = new ElementClock(snapshot, displayRendering);
            // The clock uses its own ability mask, different from the other elements, in both
            // FromSnapshot and CreateMaster.
            element.InitializeStyle((AbilitiesMask)1416);


            element.InitializePrimitivesBySnapshot(snapshot.ElementSnapshot);
            element.AttachToEvents();
            return element;
        }

        /// <inheritdoc/>
        public override NMaster CreateMaster()
        {
            _display.Draw(_rendering);
            InitializeStyle((AbilitiesMask)1416);

            return new NMaster(
                this, NGraphicsUnit.Pixel,
                _title, Properties.Resources.String59);
        }

        /// <inheritdoc/>
        public override void SetSymbolCountFromBounds(NRectangleF newBounds)
        {
        }

        /// <inheritdoc/>
        protected override void AttachToEvents()
        {
            base.AttachToEvents();
            // Any change of the date property resizes and redraws, because the format can change
            // the text length.
            GetProperty(PropertyDateTime).ValueChanged += OnDisplayTextChanged;
        }

        private void OnDisplayTextChanged(object sender, PropertyValueEventArgs e)
        {
            UpdateDisplayText();
        }


        private void UpdateDisplayText()
        {
            var clock = (_PropertyDateTime)GetProperty(PropertyDateTime);
            // The count is taken again because the format may have changed the formatted length.
            int countSymbols = clock.DateTime.ToString(clock.DisplayFormat).Length;
            SetCountSymbols(countSymbols);

            // Bounds are reset to the desired size computed by SetCountSymbols, keeping the
            // current location.
            Bounds = new NRectangleF(Bounds.Location, _desireSize);
            Redraw();
            // Views are refreshed after Redraw so the new size shows at once.
            base.Drawing.SmartRefreshAllViews();
        }
        internal override void Refresh()
        {
            UpdateDisplayText();
        }
        #region Infrastructure - IPrimitiveAssignable

        /// <inheritdoc/>
        public override object Clone()
        {
            var clone = (ElementClock)base.Clone();
            clone._rendering = new ClockRendering(clone);
            return clone;
        }
        #endregion

        #region IStatable

        /// <inheritdoc/>
        public override void GetState(Stack<object> stack)
        {
            base.GetState(stack);

            BasePropertyElement propertyButton = GetProperty(PropertyDateTime);
            // The date value is pushed after the base state, so SetState pops it first.
            stack.Push(propertyButton.Value);
        }

        /// <inheritdoc/>
        public override void SetState(Stack<object> stack)
        {
            GetProperty(PropertyDateTime).Value = stack.Pop();
            base.SetState(stack);
        }
        #endregion

        #region IUpdatedElement

        /// <summary>A label of the date or time in the chosen format, bound to the clock's variable where there is one.</summary>
        internal override IEnumerable<VisualBaseProperty> GetVisualObject(ISeries200BuilderFacade buildingFacade)
        {
            var clock = (_PropertyDateTime)GetProperty(PropertyDateTime);
            var encoding = Encoding.GetEncoding(_display.DisplayDescriptor.CodePage);
            yield return new LabelVisualObject(
                BasePropertyElement.GetBinding(VisualVariableID.LabelString, encoding.GetBytes(clock.DisplayFormat), VariableType.String, buildingFacade),
                GetProperty(PropertyCoordinateX).GetBinding(VisualVariableID.CoordinateX, buildingFacade),
                GetProperty(PropertyCoordinateY).GetBinding(VisualVariableID.CoordinateY, buildingFacade),
                clock.GetBinding(VisualVariableID.ValueVariable, buildingFacade));
        }

        /// <summary>The clock's variable's simulated value (seconds from 2000-01-01) shown as its time; true when it changed.</summary>
        protected override bool UpdateFromVariable(IEnumerable<ProgramItem> programItems)
        {
            var clock = (_PropertyDateTime)GetProperty(PropertyDateTime);
            if (!(clock.Value is IVariableDescriptor descriptor))
                return false;

            var program = programItems.Single(item => item.OwnerDocumentId == descriptor.OwnerUniqueId).Program;
            var bytes = descriptor.GetVariable(program).ValueSimulator;
            if (clock.ValueSimulator.SequenceEqual(bytes))
                return false;

            clock.ValueSimulator = bytes;
            clock.DateTime = new DateTime(2000, 1, 1).AddSeconds(BitConverter.ToUInt32(bytes, 0));
            return true;
        }
        #endregion
    }
}
