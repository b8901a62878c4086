namespace MasterModbus.Presentation.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл 
    // ответа .ResX, а затем перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MasterModbus.Presentation.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;Добавить устройство&gt;.
        /// </summary>
        internal static string AddDevice {
            get {
                return ResourceManager.GetString("AddDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить переменную.
        /// </summary>
        internal static string AddVariableCommandText {
            get {
                return ResourceManager.GetString("AddVariableCommandText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Все интерфейсы заняты.
        /// </summary>
        internal static string AllInterfacesAreBusy {
            get {
                return ResourceManager.GetString("AllInterfacesAreBusy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В.4.1.
        /// </summary>
        internal static string AppTitle {
            get {
                return ResourceManager.GetString("AppTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ASCII.
        /// </summary>
        internal static string Ascii {
            get {
                return ResourceManager.GetString("Ascii", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество попыток должно быть в диапазоне {0}..{1} включительно.
        /// </summary>
        internal static string AttemptCountRange {
            get {
                return ResourceManager.GetString("AttemptCountRange", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Бит.
        /// </summary>
        internal static string BitColumnName {
            get {
                return ResourceManager.GetString("BitColumnName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Бит:.
        /// </summary>
        internal static string BitLabelText {
            get {
                return ResourceManager.GetString("BitLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Бит.
        /// </summary>
        internal static string BooleanName {
            get {
                return ResourceManager.GetString("BooleanName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Устройство {0} содержит недопустимые параметры.
        /// </summary>
        internal static string DeviceHasInvalidParameters {
            get {
                return ResourceManager.GetString("DeviceHasInvalidParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя устройства не должно быть пустым или содержать только пробелы.
        /// </summary>
        internal static string DeviceNameEmptyOrWhitespace {
            get {
                return ResourceManager.GetString("DeviceNameEmptyOrWhitespace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Длина имени устройства не должна превышать 255 символов.
        /// </summary>
        internal static string DeviceNameLength {
            get {
                return ResourceManager.GetString("DeviceNameLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Float.
        /// </summary>
        internal static string FloatName {
            get {
                return ResourceManager.GetString("FloatName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Функция.
        /// </summary>
        internal static string FunctionColumnName {
            get {
                return ResourceManager.GetString("FunctionColumnName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Интерфейс занят.
        /// </summary>
        internal static string InterfaceBusy {
            get {
                return ResourceManager.GetString("InterfaceBusy", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на IP-адрес должен быть одним числом или четырьмя числами в диапазоне {0}..{1} включительно, разделёнными точкой.
        /// </summary>
        internal static string IpAddressRange {
            get {
                return ResourceManager.GetString("IpAddressRange", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Long.
        /// </summary>
        internal static string LongName {
            get {
                return ResourceManager.GetString("LongName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Мастер Modbus (RTU, TCP/IP).
        /// </summary>
        internal static string MasterContextTitle {
            get {
                return ResourceManager.GetString("MasterContextTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Список устройств заполнен.
        /// </summary>
        internal static string MasterIsFull {
            get {
                return ResourceManager.GetString("MasterIsFull", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сортировать список устройств по:.
        /// </summary>
        internal static string MasterModbus_SortBy {
            get {
                return ResourceManager.GetString("MasterModbus_SortBy", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на По умолчанию.
        /// </summary>
        internal static string MasterModbus_SortByDefault {
            get {
                return ResourceManager.GetString("MasterModbus_SortByDefault", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на По имени устройства.
        /// </summary>
        internal static string MasterModbus_SortByDeviceName {
            get {
                return ResourceManager.GetString("MasterModbus_SortByDeviceName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Мастер Modbus (RTU, TCP/IP).
        /// </summary>
        internal static string MasterModbusTreeNodeName {
            get {
                return ResourceManager.GetString("MasterModbusTreeNodeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Функция Modbus не определена.
        /// </summary>
        internal static string ModbusFunctionNotDefined {
            get {
                return ResourceManager.GetString("ModbusFunctionNotDefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Период.
        /// </summary>
        internal static string PeriodColumnName {
            get {
                return ResourceManager.GetString("PeriodColumnName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Отключён.
        /// </summary>
        internal static string PeriodDisabled {
            get {
                return ResourceManager.GetString("PeriodDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на TCP-порт должен быть одним числом в диапазоне {0}..{1} включительно.
        /// </summary>
        internal static string PortRange {
            get {
                return ResourceManager.GetString("PortRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Период опроса (мс):.
        /// </summary>
        internal static string ReadingFunctionPeriodLabelText {
            get {
                return ResourceManager.GetString("ReadingFunctionPeriodLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Регистр.
        /// </summary>
        internal static string RegisterColumnName {
            get {
                return ResourceManager.GetString("RegisterColumnName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Следующие регистры будут прочитаны автоматически:.
        /// </summary>
        internal static string RegisterCountLabelText {
            get {
                return ResourceManager.GetString("RegisterCountLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить устройство.
        /// </summary>
        internal static string RemoveDevice {
            get {
                return ResourceManager.GetString("RemoveDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить переменную.
        /// </summary>
        internal static string RemoveVariableCommandText {
            get {
                return ResourceManager.GetString("RemoveVariableCommandText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Таймаут ответа должен быть в диапазоне {0}..{1} включительно.
        /// </summary>
        internal static string ResponseTimeoutRange {
            get {
                return ResourceManager.GetString("ResponseTimeoutRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на RTU.
        /// </summary>
        internal static string Rtu {
            get {
                return ResourceManager.GetString("Rtu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на TCP/IP.
        /// </summary>
        internal static string TcpIp {
            get {
                return ResourceManager.GetString("TcpIp", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Устройство.
        /// </summary>
        internal static string TreeNodeDeviceName {
            get {
                return ResourceManager.GetString("TreeNodeDeviceName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переменная.
        /// </summary>
        internal static string VariableColumnName {
            get {
                return ResourceManager.GetString("VariableColumnName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переменная {0} содержит недопустимые параметры.
        /// </summary>
        internal static string VariableHasInvalidParameters {
            get {
                return ResourceManager.GetString("VariableHasInvalidParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Недопустимое имя переменной.
        /// </summary>
        internal static string VariableNameInvalid {
            get {
                return ResourceManager.GetString("VariableNameInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Длина имени переменной не должна превышать 255 символов.
        /// </summary>
        internal static string VariableNameLength {
            get {
                return ResourceManager.GetString("VariableNameLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип переменной.
        /// </summary>
        internal static string VariableTypeColumnName {
            get {
                return ResourceManager.GetString("VariableTypeColumnName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Период (мс):.
        /// </summary>
        internal static string WritingFunctionPeriodLabelText {
            get {
                return ResourceManager.GetString("WritingFunctionPeriodLabelText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Записывать по изменению.
        /// </summary>
        internal static string ByChangingText {
            get {
                return ResourceManager.GetString("ByChangingText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Переменная-команда:.
        /// </summary>
        internal static string VariableAsCommandLabelText {
            get {
                return ResourceManager.GetString("VariableAsCommandLabelText", resourceCulture);
            }
        }
    }
}
