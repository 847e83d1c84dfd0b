#region Using Directives

using System;
using System.Collections.Generic;

#endregion

#pragma warning disable 1591

namespace JetBrains.Annotations
{
  /// <summary>
  /// Equality compares only Required, so two instances with the same flag are equal.
  /// </summary>
  [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
  public sealed class LocalizationRequiredAttribute : Attribute
  {
    public LocalizationRequiredAttribute(bool required)
    {
      Required = required;
    }
    public bool Required { get; set; }

    public override bool Equals(object obj)
    {
      var attribute = obj as LocalizationRequiredAttribute;
      return attribute != null && attribute.Required == Required;
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }
  }

  /// <summary>
  /// The constructor takes the name of the parameter that holds the format string, as in
  /// StringFormatMethod("string") on FormatWith, whose parameter is named string.
  /// </summary>
  [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
  public sealed class StringFormatMethodAttribute : Attribute
  {
    private readonly string myFormatParameterName;

    public StringFormatMethodAttribute(string formatParameterName)
    {
      myFormatParameterName = formatParameterName;
    }

    public string FormatParameterName { get { return myFormatParameterName; } }
  }

    /// <summary>
    /// Marks a parameter that receives the name of another parameter or member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
  public sealed class InvokerParameterNameAttribute : Attribute
  { }

  /// <summary>
  /// Marks a method as an assertion; used with AssertionConditionAttribute on the parameter it
  /// checks.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
  public sealed class AssertionMethodAttribute : Attribute
  { }

  /// <summary>
  /// Stores which condition type applies to the marked assertion parameter.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
  public sealed class AssertionConditionAttribute : Attribute
  {
    private readonly AssertionConditionType myConditionType;

    public AssertionConditionAttribute(AssertionConditionType conditionType)
    {
      myConditionType = conditionType;
    }

    public AssertionConditionType ConditionType { get { return myConditionType; } }
  }
  
  /// <summary>
  /// Marks a method after which execution does not continue.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
  public sealed class TerminatesProgramAttribute : Attribute
  { }

  /// <summary>
  /// Marks attribute classes with the base type their targets must derive from; it carries this
  /// mark itself, and AllowMultiple lets several required bases be listed.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
  [BaseTypeRequired(typeof(Attribute))]
  public sealed class BaseTypeRequiredAttribute : Attribute
  {
    private readonly Type[] myBaseTypes;

    public BaseTypeRequiredAttribute(params Type[] baseTypes)
    {
      myBaseTypes = baseTypes;
    }

    public IEnumerable<Type> BaseTypes { get { return myBaseTypes; } }
  }

  /// <summary>
  /// Marks code that is used only through reflection or other indirect means, so it is not flagged
  /// as unused.
  /// </summary>
  [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
  public sealed class UsedImplicitlyAttribute : Attribute
  {
    /// <summary>
    /// Chains to the full constructor with Default for both flag sets.
    /// </summary>
    public UsedImplicitlyAttribute()
      : this(ImplicitUseKindFlags.Default, ImplicitUseTargetFlags.Default) { }

    public UsedImplicitlyAttribute(ImplicitUseKindFlags useKindFlags, ImplicitUseTargetFlags targetFlags)
    {
      UseKindFlags = useKindFlags;
      TargetFlags = targetFlags;
    }

    public ImplicitUseKindFlags UseKindFlags { get; private set; }
    public ImplicitUseTargetFlags TargetFlags { get; private set; }
  }

  /// <summary>
  /// Marks a member, parameter or return value that must not be null.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Delegate | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
  public sealed class NotNullAttribute : Attribute
  { }
}

#pragma warning restore 1591
