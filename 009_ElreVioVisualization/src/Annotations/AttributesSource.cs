using System;

namespace ElreVio.Visualization.Annotations {
  /// <summary>
  /// Marker attributes in this file carry no state. Only AttributeUsage limits where each may be
  /// applied, and the compiler rejects any other target.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class PureAttribute : Attribute {
    public PureAttribute() { }
  }

  /// <summary>
  /// Methods only, like the marker above.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class SourceTemplateAttribute : Attribute {
    public SourceTemplateAttribute() { }
  }

  /// <summary>Use this attribute for a Razor helper.</summary>
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class RazorHelperCommonAttribute : Attribute {
    public RazorHelperCommonAttribute() { }
  }

  /// <summary>
  /// May be placed on properties only.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public sealed class RazorLayoutAttribute : Attribute {
    public RazorLayoutAttribute() { }
  }

  /// <summary>
  /// May be placed on a method or on a parameter.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
  public sealed class RazorSectionAttribute : Attribute {
    public RazorSectionAttribute() { }
  }

  /// <summary>
  /// The access kind is required at construction, and the private setter keeps it fixed afterwards.
  /// </summary>
  [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property)]
  public sealed class CollectionAccessAttribute : Attribute {
    public CollectionAccessAttribute(CollectionAccessType collectionAccessType) {
      CollectionAccessType = collectionAccessType;
    }

    public CollectionAccessType CollectionAccessType { get; private set; }
  }

  /// <summary>Allows inference of [InstantHandle] annotation for parameters of delegate type by analyzing
  /// method chains which starts with this lazy method. For example, <code>
  /// [Pure][LinqTunnel]
  /// public static IEnumerable&lt;int> Repeat(this string str, int n) {
  ///   for(int i = 0; i &lt; n; i++)
  ///     yield return str;
  /// }
  ///
  /// void Foo() {
  ///   List&lt;string> products = ...;
  ///   // products is marked with [InstantHandle] attribute due to Linq tunnel inference, so ReSharper correctly
  ///   // warns that parameter is not marked with the attribute
  ///   IEnumerable&lt;string> boo = products.Repeat(42);
  /// }
  /// </code></summary>
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class LinqTunnelAttribute : Attribute {
    public LinqTunnelAttribute() { }
  }

  /// <summary>Indicates that the marked method is assertion method, i.e. it halts the control flow if
  /// one of the conditions is satisfied. To set the condition, mark one of the parameters with
  /// <see cref="AssertionConditionAttribute"/> attribute.</summary>
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class AssertionMethodAttribute : Attribute {
    public AssertionMethodAttribute() { }
  }

  /// <summary>
  /// Indicates the condition parameter of the assertion method. The method itself should be
  /// marked by <see cref="AssertionMethodAttribute"/> attribute. The mandatory argument of
  /// the attribute is the assertion type.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class AssertionConditionAttribute : Attribute {
    /// <summary>
    /// No parameterless constructor exists, so the attribute cannot be applied without a condition
    /// type.
    /// </summary>
    public AssertionConditionAttribute(AssertionConditionType conditionType) {
      ConditionType = conditionType;
    }

    public AssertionConditionType ConditionType { get; private set; }
  }

  /// <summary>Specifies that the method is terminates control flow of the program.</summary>
  [Obsolete("Use [ContractAnnotation('=> halt')] instead")]
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class TerminatesProgramAttribute : Attribute {
    /// <summary>
    /// Applying this attribute makes the compiler warn, because of the Obsolete mark on the class.
    /// </summary>
    public TerminatesProgramAttribute() { }
  }

  /// <summary>Annotation that indicates how method parameter should be evaluated.
  /// Use it for parameters that expect sequence that is either enumerated or processed somehow else.
  /// <para>Introduced mostly to be used with LINQ-methods</para></summary> 
  [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false)]
  public sealed class NoEnumerationAttribute : Attribute { }

  /// <summary>Indicates that the specified string parameter is expected to be a regular expression pattern.</summary> 
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class RegexPatternAttribute : Attribute { }

  /// <summary>
  /// The two XAML markers differ by target: this one goes on classes, the next on properties.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class XamlItemsControlAttribute : Attribute { }

  [AttributeUsage(AttributeTargets.Property)]
  public sealed class XamlItemBindingOfItemsControlAttribute : Attribute { }

  /// <summary>
  /// Both data-field markers fit methods and properties. The plural form is a separate type, not an
  /// alias of this one.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
  public sealed class AspDataFieldAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
  public sealed class AspDataFieldsAttribute : Attribute { }

  [AttributeUsage(AttributeTargets.Property)]
  public sealed class AspMethodPropertyAttribute : Attribute { }

  /// <summary>
  /// The flag must be given when the attribute is applied, and it stays fixed afterwards.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public sealed class AspTypePropertyAttribute : Attribute {
    public bool CreateConstructorReferences { get; private set; }

    public AspTypePropertyAttribute(bool createConstructorReferences) {
      CreateConstructorReferences = createConstructorReferences;
    }
  }

  /// <summary>
  /// Most MVC markers below target parameters. The ones that also accept methods, classes or
  /// properties say so in their AttributeUsage.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class AspMvcMasterAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class AspMvcModelTypeAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
  public sealed class AspMvcPartialViewAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
  public sealed class AspMvcSuppressViewErrorAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class AspMvcDisplayTemplateAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class AspMvcEditorTemplateAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class AspMvcTemplateAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
  public sealed class AspMvcViewAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class AspMvcViewComponentAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
  public sealed class AspMvcViewComponentViewAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
  public sealed class AspMvcActionSelectorAttribute : Attribute { }

  /// <summary>
  /// Of the Razor write markers, the first two go on methods and the third on a parameter.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class RazorWriteLiteralMethodAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class RazorWriteMethodAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class RazorWriteMethodParameterAttribute : Attribute { }

}
