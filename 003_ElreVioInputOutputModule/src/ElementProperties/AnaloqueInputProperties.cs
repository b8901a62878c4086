/*
 * Exposes the settings of one analogue input as editable properties. Most properties read and
 * write straight through to the shared AnalogInputModel. A change of WorkMode first sets the port
 * type on the linked IDynamicElement. Only then does it update the model and notify the element,
 * and any failure is reported to DataError subscribers instead of being thrown. The class also
 * copies settings to another instance of the same type, supplies the model's device parameters,
 * and serializes the model to JSON. After deserialization, OnDeserialized must be called so that
 * the element link and the model event handler are restored.
 */
namespace ElreVio.InputOutputModule.ElementProperties
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Text.Json;

    using ElreVio.InputOutputModule.Enums;
    using ElreVio.InputOutputModule.Models;
    using ElreVio.InputOutputModule.Serialization;

    using Owen.ExternalInterfaces;
    using Owen.General.Interfaces;

    /// <summary>
    /// Свойства аналогового входа ЩУ.
    /// </summary>
    [Serializable]
    internal sealed class AnaloqueInputProperties : BaseElementProperties, IDataErrorPublisher, IDeviceDescriptor, IModelSerializable
    {
        /// <summary>
        /// Обработчик события возникновения ошибки.
        /// </summary>
        [NonSerialized]
        private Action<object, string> _dataErrorHandler;

        /// <summary>
        /// Модель аналогового входа.
        /// </summary>
        private readonly AnalogInputModel _modelInfo;

        /// <summary>
        /// Динамический элемент, связанный с аналоговым входом.
        /// </summary>
        [NonSerialized]
        private IDynamicElement _dynamicElement;

        /// <inheritdoc />
        public event Action<object, string> DataError
        {
            add
            {
                // Delegate equality matches the same method on the same target, so adding a
                // handler that is already subscribed changes nothing and it will run once per
                // Publish.
                if (this._dataErrorHandler != null && this._dataErrorHandler.GetInvocationList().FirstOrDefault(item => Equals(value, item)) != null)
                {
                    //// Такой обработчик уже был добавлен.
                    return;
                }

                this._dataErrorHandler += value;
            }

            // Removal is not checked; removing a handler that was never added leaves the list as
            // it was.
            remove => this._dataErrorHandler -= value;
        }

        #region Properties

        /// <summary>
        /// Положение запятой для вычисляемой величины.
        /// </summary>
        [MyCategory("String8")]
        [MyDisplayName("String13")]
        [MyDescription("String22")]
        [Int32Range(MinValue = 0, MaxValue = 3), TypeConverter(typeof(Int32ValueConverter))]
        [DependentBrowsable(NameProperty = "WorkMode", Value = TypeInputEnum.Analogue)]
        public int DotValue
        {
            // Reads and writes pass straight to the model; the 0 to 3 range is only declared
            // through the attribute and is not checked here.
            get => this._modelInfo.DotValue;
            set => this._modelInfo.DotValue = value;
        }

        /// <summary>
        /// Under the component-model ShouldSerialize convention, returning false means a property
        /// grid never shows this value as changed from its default; every ShouldSerialize method in
        /// this class returns false.
        /// </summary>
        private bool ShouldSerializeDotValue()
        {
            return false;
        }

        /// <summary>
        /// Тип сенсора.
        /// </summary>
        [MyCategory("String8")]
        [MyDisplayName("String14")]
        [MyDescription("String23")]
        [TypeConverter(typeof(DynamicPropertyEnumConverter))]
        [DependentBrowsable(NameProperty = "WorkMode", Value = TypeInputEnum.Analogue)]
        [RefreshProperties(RefreshProperties.All)]
        public TypeSensorEnum TypeSensor
        {
            get => this._modelInfo.SensorType;
            set
            {
                this._modelInfo.SensorType = value;
                // Choosing a current sensor overwrites both limits, for example 4 and 20 become 0
                // and 1; other sensor types keep the limits they had.
                if (value == TypeSensorEnum.Current)
                {
                    this._modelInfo.LowLimit = 0;
                    this._modelInfo.HighLimit = 1;
                }
            }
        }

        private bool ShouldSerializeTypeSensor()
        {
            return false;
        }

        /// <summary>
        /// Постоянная времени фильтра.
        /// </summary>
        [MyCategory("String8")]
        [MyDisplayName("String9")]
        [MyDescription("String24")]
        [FloatRange(MinValue = 0.01f, MaxValue = 60f), TypeConverter(typeof(FloatValueConverter))]
        public float Filter
        {
            get => this._modelInfo.Filter;
            set => this._modelInfo.Filter = value;
        }

        private bool ShouldSerializeFilter()
        {
            return false;
        }

        /// <summary>
        /// Режим работы аналогового входа.
        /// </summary>
        [MyCategory("String8")]
        [MyDisplayName("String10")]
        [MyDescription("String17")]
        [TypeConverter(typeof(DynamicPropertyEnumConverter))]
        [RefreshProperties(RefreshProperties.All)]
        public TypeInputEnum WorkMode
        {
            get => this._modelInfo.WorkMode;
            set
            {
                // Setting the current mode again does nothing, so the port type is not reset and
                // the element is not notified.
                if (this._modelInfo.WorkMode == value)
                {
                    return;
                }

                // The port type is set before the model changes; if that throws, the message goes
                // to DataError subscribers and the mode stays as it was.
                if (!this.OnWorkModeChanging(value))
                {
                    return;
                }

                try
                {
                    // The previous mode is taken before the assignment so the element can be told
                    // what the mode changed from.
                    var oldValue = this._modelInfo.WorkMode;

                    // The port type has already been set above; with the handler detached, a
                    // WorkModeChanging event raised by the model during this assignment does not
                    // set it a second time.
                    this.DetachFromWorkModeChangingEvent();
                    this._modelInfo.WorkMode = value;

                    this._dynamicElement.OnPropertyTypeValueChanged(this, nameof(this.WorkMode), oldValue);
                }
                finally
                {
                    // Re-attaching in finally keeps the model subscription in place even if the
                    // element notification throws.
                    this.AttachToWorkModeChangingEvent();
                }
            }
        }

        private bool ShouldSerializeWorkMode()
        {
            return false;
        }

        /// <summary>
        /// Уровень ложного срабатывания.
        /// </summary>
        [MyCategory("String8")]
        [MyDisplayName("String11")]
        [MyDescription("String20")]
        [DependentBrowsable(NameProperty = "WorkMode", Value = TypeInputEnum.Discret)]
        [FloatRange(MinValue = 1f, MaxValue = 8f), TypeConverter(typeof(FloatValueConverter))]
        [RefreshProperties(RefreshProperties.All)]
        public float Level0
        {
            get => this._modelInfo.Level0;
            set
            {
                this._modelInfo.Level0 = value;
                // Keeps the trigger level at least 0.5 above the false-trigger level, for example
                // Level0 5 with Level1 5.2 raises Level1 to 5.5; that nested set finds a gap of
                // exactly 0.5 and stops.
                if (this.Level1 - value < 0.5f)
                {
                    this.Level1 = value + 0.5f;
                }
            }
        }

        private bool ShouldSerializeLevel0()
        {
            return false;
        }

        /// <summary>
        /// Уровень срабатывания.
        /// </summary>
        [MyCategory("String8")]
        [MyDisplayName("String12")]
        [MyDescription("String21")]
        [DependentBrowsable(NameProperty = "WorkMode", Value = TypeInputEnum.Discret)]
        [FloatRange(MinValue = 2f, MaxValue = 9f), TypeConverter(typeof(FloatValueConverter))]
        [RefreshProperties(RefreshProperties.All)]
        public float Level1
        {
            get => this._modelInfo.Level1;
            set
            {
                this._modelInfo.Level1 = value;
                // Mirrors Level0: for example Level1 3 with Level0 2.8 lowers Level0 to 2.5, and
                // that nested set then finds a gap of 0.5 and changes nothing more.
                if (value - this.Level0 < 0.5f)
                {
                    this.Level0 = value - 0.5f;
                }
            }
        }

        private bool ShouldSerializeLevel1()
        {
            return false;
        }

        /// <summary>
        /// Нижний предел вычисляемой величины.
        /// </summary>
        [MyCategory("String8")]
        [MyDisplayName("String15")]
        [MyDescription("String18")]
        [DependentBrowsable(NameProperty = "WorkMode", Value = TypeInputEnum.Analogue)]
        [DependentBrowsable(NameProperty = "TypeSensor", Value = TypeSensorEnum.Resistance, IsNegative = true)]
        [TypeConverter(typeof(LowLimitConverter))]
        public float LowLimit
        {
            get => this._modelInfo.LowLimit;
            set => this._modelInfo.LowLimit = value;
        }

        private bool ShouldSerializeLowLimit()
        {
            return false;
        }

        /// <summary>
        /// Верхний предел вычисляемой величины.
        /// </summary>
        [MyCategory("String8")]
        [MyDisplayName("String16")]
        [MyDescription("String19")]
        [DependentBrowsable(NameProperty = "WorkMode", Value = TypeInputEnum.Analogue)]
        [DependentBrowsable(NameProperty = "TypeSensor", Value = TypeSensorEnum.Resistance, IsNegative = true)]
        [TypeConverter(typeof(HighLimitConverter))]
        public float HighLimit
        {
            get => this._modelInfo.HighLimit;
            set => this._modelInfo.HighLimit = value;
        }

        private bool ShouldSerializeHighLimit()
        {
            return false;
        }

        /// <inheritdoc />
        public override string Comment
        {
            get => this._modelInfo.Comment;
            set => this._modelInfo.Comment = value;
        }

        private bool ShouldSerializeComment()
        {
            return false;
        }

        #endregion

        #region EntityBrowser.Interfaces.IElementProperties implementation

        /// <inheritdoc/>
        public override IModelInfo Model => this._modelInfo;

        #endregion

        /// <summary>
        /// Создает экземпляр класса <see cref="AnaloqueInputProperties"/>.
        /// </summary>
        public AnaloqueInputProperties()
        {
        }

        /// <summary>
        /// Создает экземпляр класса <see cref="AnaloqueInputProperties"/>.
        /// </summary>
        /// <param name="modelInfo">Описатель модели.</param>
        /// <param name="dynamicElement">Динамический элемент, связанный с аналоговым входом.</param>
        public AnaloqueInputProperties(AnalogInputModel modelInfo, IDynamicElement dynamicElement)
        {
            this._modelInfo = modelInfo;
            this._dynamicElement = dynamicElement;

            // Only this constructor subscribes to the model event; an instance made with the
            // parameterless constructor has no model or element until deserialization fills them.
            this.AttachToWorkModeChangingEvent();
        }

        /// <inheritdoc/>
        public void Publish(string message)
        {
            // Sends the message with this instance as sender; with no subscribers it does nothing.
            this._dataErrorHandler?.Invoke(this, message);
        }

        /// <summary>
        /// The WorkMode setter detaches this handler while it works, so it acts only on mode
        /// changes made on the model outside that setter.
        /// </summary>
        private void OnModelInfoWorkModeChanging(object o, Owen.General.ActionEventArgs<TypeInputEnum> e)
        {
            //// Меняется режим входа. В зависимости от этого можно поменять порт элемента.
            SetElementPortType(this._dynamicElement, e.Value);
        }

        private static void SetElementPortType(IDynamicElement element, TypeInputEnum newValue)
        {
            // Discret maps to DiscretDataGram, and every other mode, Analogue included, maps to
            // Analog.
            element.SetPortType(newValue == TypeInputEnum.Discret ? Owen.ProgrammableRelay.VariableType.DiscretDataGram : Owen.ProgrammableRelay.VariableType.Analog, -1);
        }

        private bool OnWorkModeChanging(TypeInputEnum newValue)
        {
            // Any exception from the element is caught and published here, and false tells the
            // WorkMode setter to leave the mode unchanged.
            try
            {
                SetElementPortType(this._dynamicElement, newValue);
                return true;
            }
            catch (Exception e)
            {
                this.Publish(e.Message);
            }
            return false;
        }

        /// <inheritdoc/>
        public override void OnDeserialized(IDynamicElement parentElement)
        {
            base.OnDeserialized(parentElement);
            // The element reference is not serialized, so it is restored from the parent, and the
            // model subscription is attached again.
            this._dynamicElement = parentElement;
            this.AttachToWorkModeChangingEvent();
        }

        /// <inheritdoc />
        protected override PropertyDescriptorCollection GetPropertyDescriptorCollection(Attribute[] attributes)
        {
            //// Retrieves the properties.
            PropertyDescriptorCollection orig = TypeDescriptor.GetProperties(this, attributes, true);

            //// Iterate through the properties and add the ones that should be browsable to the new collection.
            var proplst = from pd in orig.Cast<PropertyDescriptor>() select new { pd, info = this.GetType().GetProperty(pd.Name) }
                            into e where this.IsBrowsableProperty(e.info) select e.pd;
            // Passing true to GetProperties reads the plain reflected properties and ignores any
            // custom type descriptor on this object. Each descriptor is kept only when
            // IsBrowsableProperty accepts the public property of the same name, and the result is
            // returned as a new collection.
            return new PropertyDescriptorCollection(proplst.ToArray());
        }

        /// <inheritdoc/>
        protected override void CopyToProperty(BaseElementProperties other)
        {
            // Copying is only defined between two analogue inputs; any other target throws.
            if (!(other is AnaloqueInputProperties props))
            {
                throw new InvalidOperationException();
            }

            // Level0 is set before Level1: with a target Level1 of 2 and source levels 5 and 6,
            // Level0 5 first pushes Level1 to 5.5, and Level1 6 then lands exactly, so source
            // levels at least 0.5 apart arrive unchanged.
            props.DotValue = this.DotValue;
            props.Filter = this.Filter;
            props.HighLimit = this.HighLimit;
            props.Level0 = this.Level0;
            props.Level1 = this.Level1;
            props.LowLimit = this.LowLimit;
            // This goes through the target's own setter, so the target's element port type changes
            // too; a failure there is published on the target's DataError and leaves its mode as
            // it was.
            props.WorkMode = this.WorkMode;
            // TypeSensor is set after the limits; a current sensor resets them to 0 and 1, so the
            // limits are copied again afterwards.
            props.TypeSensor = this.TypeSensor;
            props.HighLimit = this.HighLimit;
            props.LowLimit = this.LowLimit;
        }

        /// <inheritdoc />
        public override System.Collections.Generic.IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            // Parameters come entirely from the model; this class adds none.
            return this._modelInfo.GetDeviceParameters(parameterFactory);
        }

        private void AttachToWorkModeChangingEvent()
        {
            this._modelInfo.WorkModeChanging += this.OnModelInfoWorkModeChanging;
        }

        private void DetachFromWorkModeChangingEvent()
        {
            this._modelInfo.WorkModeChanging -= this.OnModelInfoWorkModeChanging;
        }

        /// <inheritdoc />
        public Owen.ProgrammableRelay.DeviceDescription GetDeviceDescription()
        {
            // The element must itself implement IDeviceDescriptor; if it does not, or if it is
            // null, an InvalidOperationException is thrown.
            var descriptor = this._dynamicElement as IDeviceDescriptor;
            if (descriptor == null)
            {
                throw new InvalidOperationException();
            }

            return descriptor.GetDeviceDescription();
        }

        /// <inheritdoc />
        public string Serialize()
        {
            // The model is first translated by InputOutputTranslator, and the result is written
            // with default System.Text.Json options.
            var model = InputOutputTranslator.To(this._modelInfo);
            var options = new JsonSerializerOptions();
            return JsonSerializer.Serialize(model, options);
        }
    }
}
