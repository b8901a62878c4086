namespace UniversalInputOutputModule.Properties;

using System.Reflection;
using System.Resources;

/// <summary>
///  Класс ресурса со строгой типизацией для поиска локализованных строк и т. д.
/// </summary>
// Этот класс был автоматически создан программным средством StronglyTypedResourceBuilder.
// Чтобы добавить или удалить член, измените файл .ResX и перезапустите ResGen
// с параметром /str или перестройте свой проект VS.
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal class Resources
{
    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    internal Resources()
    {
    }

    internal static string ParameterDescription {
        get {
            return ResourceManager.GetString("ParameterDescription", resourceCulture);
        }
    }

    /// <summary>
    ///  Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
    {
        get
        {
            if (ReferenceEquals(resourceMan, null))
            {
                global::System.Resources.ResourceManager temp = new("UniversalInputOutputModule.Properties.Resources", typeof(Resources).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
    }

    /// <summary>
    ///  Перезаписывает свойство CurrentUICulture текущего потока для всех
    ///  поиск ресурсов, использующих этот класс ресурса со строгой типизацией.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture
    {
        get
        {
            return resourceCulture;
        }
        set
        {
            resourceCulture = value;
        }
    }

    /// <summary>
    ///  Выполняет поиск локализованной строки, соответствущей &lt;b&gt;{0}:&lt;/b&gt; {1}.
    /// </summary>
    internal static string FieldValueRangeBold {
        get {
            return ResourceManager.GetString("FieldValueRangeBold", resourceCulture);
        }
    }

    /// <summary>
    ///  Выполняет поиск локализованной строки, соответствущей Значения ограничены диапазоном в {0} до {1}..
    /// </summary>
    internal static string FromToValuesRange {
        get {
            return ResourceManager.GetString("FromToValuesRange", resourceCulture);
        }
    }

    /// <summary>
    ///  Выполняет поиск локализованной строки, соответствущей Другое.
    /// </summary>
    internal static string OtherCategoryName {
        get {
            return ResourceManager.GetString("OtherCategoryName", resourceCulture);
        }
    }

    /// <summary>
    ///  Выполняет поиск локализованной строки, соответствущей Значение.
    /// </summary>
    internal static string ParameterName {
        get {
            return ResourceManager.GetString("ParameterName", resourceCulture);
        }
    }

    /// <summary>
    ///  Выполняет поиск локализованной строки, соответствущей Тип.
    /// </summary>
    internal static string ParameterType {
        get {
            return ResourceManager.GetString("ParameterType", resourceCulture);
        }
    }

    /// <summary>
    ///  Выполняет поиск локализованной строки, соответствущей Допустимые значения.
    /// </summary>
    internal static string ParameterValuesRange {
        get {
            return ResourceManager.GetString("ParameterValuesRange", resourceCulture);
        }
    }

    /// <summary>
    ///  Выполняет поиск локализованной строки, соответствущей Условия.
    /// </summary>
    internal static string String1 {
        get {
            return ResourceManager.GetString("String1", resourceCulture);
        }
    }

    /// <summary>
    ///  Выполняет поиск локализованной строки, соответствущей Справочная информация.
    /// </summary>
    internal static string String2 {
        get {
            return ResourceManager.GetString("String2", resourceCulture);
        }
    }

    internal static string String3 {
        get {
            return ResourceManager.GetString("String3", resourceCulture);
        }
    }

    internal static string String4 {
        get {
            return ResourceManager.GetString("String4", resourceCulture);
        }
    }

    internal static string String5 {
        get {
            return ResourceManager.GetString("String5", resourceCulture);
        }
    }

    /// <summary>
    ///  Выполняет поиск локализованной строки, соответствущей Тип не найден, для значений параметров используется стандартный тип-строка.
    /// </summary>
    internal static string TypeNotFound {
        get {
            return ResourceManager.GetString("TypeNotFound", resourceCulture);
        }
    }

    /// <summary>
    ///  Выполняет поиск локализованной строки, соответствущей Значение не может быть пустым или отсутствовать!.
    /// </summary>
    internal static string ValueCannotBeEmpty {
        get {
            return ResourceManager.GetString("ValueCannotBeEmpty", resourceCulture);
        }
    }
}
