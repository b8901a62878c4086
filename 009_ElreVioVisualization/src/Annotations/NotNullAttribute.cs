using System;

namespace ElreVio.Visualization.Annotations
{
  /// <summary>
  /// Specify what is considered to be used implicitly
  /// </summary>
  [Flags]
  public enum ImplicitUseKindFlags
  {
    /// <summary> By default <see cref="Access"/>, <see cref="Assign"/> and <see cref="InstantiatedWithFixedConstructorSignature"/> </summary>
    Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

    /// <summary> Only entity marked with attribute considered used </summary>
    Access = 1,

    /// <summary> Indicates implicit assignment to a member </summary>
    Assign = 2,

    /// <summary>
    /// Indicates implicit instantiation of a type with fixed constructor signature.
    /// That means any unused constructor parameters won't be reported as such.
    /// </summary>
    InstantiatedWithFixedConstructorSignature = 4,

    /// <summary> Indicates implicit instantiation of a type </summary>
    InstantiatedNoFixedConstructorSignature = 8,
  }

  /// <summary>
  /// Specify what is considered to be used implicitly
  /// </summary>
  [Flags]
  public enum ImplicitUseTargetFlags
  {
    /// <summary> Default value is same as <see cref="ImplicitUseTargetFlags.Itself" /> </summary>
    Default = Itself,

    /// <summary> Mark symbol useage as implicitly used </summary>
    Itself = 1,

    /// <summary> Marks symbol members as implicitly used </summary>
    Members = 2,

    /// <summary> Marks symbol itself and symbol members as implicitly used </summary>
    WithMembers = Itself | Members
  }

  /// <summary>
  /// Describes how a collection is accessed
  /// </summary>
  [Flags]
  public enum CollectionAccessType
  {
    /// <summary>No meaningful action from analysis view</summary>
    None = 0,

    /// <summary>Reading actions are recognized (counting, enumerating)</summary>
    Read = 1,

    /// <summary>Reading and modifying current content actions are recognized</summary>
    ModifyExistingContent = 2,

    /// <summary>Modifying current content and adding new elements actions are recognized</summary>
    UpdatedContent = ModifyExistingContent | 4
  }

  /// <summary>
  /// Assertion condition type on a method parameter
  /// </summary>
  public enum AssertionConditionType
  {
    /// <summary>parameter is true</summary>
    IS_TRUE = 0,

    /// <summary>parameter is false</summary>
    IS_FALSE = 1,

    /// <summary>parameter is null</summary>
    IS_NULL = 2,

    /// <summary>parameter is not null</summary>
    IS_NOT_NULL = 3
  }
}
