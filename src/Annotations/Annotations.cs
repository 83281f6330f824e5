/*
 * Attribute classes that only mark code for static analysis. Each is conditional on a compilation
 * symbol, so uses of them are dropped from compiled metadata unless that symbol is defined. Those
 * that take constructor arguments keep them in properties with private setters, so the values are
 * fixed once the attribute is built. None of them carries behaviour: the marked code runs the same
 * whether or not they are present.
 */
using System;

// ReSharper disable InheritdocConsiderUsage
#pragma warning disable 1591

namespace InformacniSystemBak.Annotations
{
  /// <summary>
  /// Conditional on an attribute class means each usage is emitted only when the using compilation
  /// defines the symbol; otherwise the attribute is absent at run time and reflection will not find
  /// it.
  /// </summary>
  [System.Diagnostics.Conditional("JETBRAINS_ANNOTATIONS")]
  [AttributeUsage(AttributeTargets.Class, AllowMultiple=true)]
  public sealed class AspChildControlTypeAttribute : Attribute
  {
    public AspChildControlTypeAttribute(string tagName, Type controlType)
    {
      TagName = tagName;
      ControlType = controlType;
    }
    string myTagName;
    Type myControlType;
    public string TagName
    {
      get { return myTagName; }
      private set { myTagName = value; }
    }
    public Type ControlType
    {
      get { return myControlType; }
      private set { myControlType = value; }
    }
  }

  [System.Diagnostics.Conditional("JETBRAINS_ANNOTATIONS")]
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
  public sealed class AspDataFieldAttribute : Attribute
  {
  }
  
  [System.Diagnostics.Conditional("JETBRAINS_ANNOTATIONS")]
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
  public sealed class AspDataFieldsAttribute : Attribute
  {
  }

  [System.Diagnostics.Conditional("JETBRAINS_ANNOTATIONS")]
  [AttributeUsage(AttributeTargets.Property)]
  public sealed class AspMethodPropertyAttribute : Attribute
  {
  }

  [System.Diagnostics.Conditional("JETBRAINS_ANNOTATIONS")]
  [AttributeUsage(AttributeTargets.Class, AllowMultiple=true)]
  public sealed class AspRequiredAttributeAttribute : Attribute
  {
    public AspRequiredAttributeAttribute(string attribute)
    {
      Attribute = attribute;
    }
    string myAttribute;
    public string Attribute
    {
      get { return myAttribute; }
      private set { myAttribute = value; }
    }
  }

  [AttributeUsage(AttributeTargets.Property)]
  [System.Diagnostics.Conditional("JETBRAINS_ANNOTATIONS")]
  public sealed class AspTypePropertyAttribute : Attribute
  {
    /// <summary>
    /// The flag passed here is exposed read-only through CreateConstructorReferences.
    /// </summary>
    public AspTypePropertyAttribute(bool createConstructorReferences)
    {
      CreateConstructorReferences = createConstructorReferences;
    }
    bool myCreateConstructorReferences;
    public bool CreateConstructorReferences
    {
      get { return myCreateConstructorReferences; }
      private set { myCreateConstructorReferences = value; }
    }
  }


  /// <summary>
  /// Targets the assembly and may repeat, one per namespace name.
  /// </summary>
  [System.Diagnostics.Conditional("JETBRAINS_ANNOTATIONS")]
  [AttributeUsage(AttributeTargets.Assembly, AllowMultiple=true)]
  public sealed class RazorImportNamespaceAttribute : Attribute
  {
    public RazorImportNamespaceAttribute(string name)
    {
      Name = name;
    }
    string myName;
    public string Name
    {
      get { return myName; }
      private set { myName = value; }
    }
  }

  /// <summary>
  /// Assembly-level and repeatable, so one assembly can list several pairs of type and field name.
  /// </summary>
  [AttributeUsage(AttributeTargets.Assembly, AllowMultiple=true)]
  [System.Diagnostics.Conditional("JETBRAINS_ANNOTATIONS")]
  public sealed class RazorInjectionAttribute : Attribute
  {
    public RazorInjectionAttribute(string type, string fieldName)
    {
      Type = type;
      FieldName = fieldName;
    }
    string myType;
    public string Type
    {
      get { return myType; }
      private set { myType = value; }
    }
    string myFieldName;
    public string FieldName
    {
      get { return myFieldName; }
      private set { myFieldName = value; }
    }
  }

  [AttributeUsage(AttributeTargets.Method)]
  [System.Diagnostics.Conditional("JETBRAINS_ANNOTATIONS")]
  public sealed class RazorHelperCommonAttribute : Attribute
  {
  }

  [AttributeUsage(AttributeTargets.Property)]
  [System.Diagnostics.Conditional("JETBRAINS_ANNOTATIONS")]
  public sealed class RazorLayoutAttribute : Attribute
  {
  }

  [AttributeUsage(AttributeTargets.Method)]
  [System.Diagnostics.Conditional("JETBRAINS_ANNOTATIONS")]
  public sealed class RazorWriteLiteralMethodAttribute : Attribute
  {
  }

  [System.Diagnostics.Conditional("JETBRAINS_ANNOTATIONS")]
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class RazorWriteMethodAttribute : Attribute
  {
  }

  [System.Diagnostics.Conditional("JETBRAINS_ANNOTATIONS")]
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class RazorWriteMethodParameterAttribute : Attribute
  {
  }

  /// <summary>
  /// Marks the method that raises PropertyChanged for the property named by its argument.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method)]
  [System.Diagnostics.Conditional("JETBRAINS_ANNOTATIONS")]
  public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
  {
  }

  /// <summary>
  /// Applies to any target kind, including types, members and parameters.
  /// </summary>
  [AttributeUsage(AttributeTargets.All)]
  [System.Diagnostics.Conditional("JETBRAINS_ANNOTATIONS")]
  public sealed class NoReorder  : Attribute
  {
  }
}
