using System;

namespace Vallavan.Basis;

/// <summary>Marks a property as diagnostic information (see Reflection.isDiagnosticProperty).</summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
public sealed class DiagnosticAttribute : Attribute
{
}

/// <summary>A longer description of a member than its short one, for readers that show details.</summary>
[AttributeUsage(AttributeTargets.All)]
public sealed class VerboseDescriptionAttribute(string description) : Attribute
{
    public string Description { get; } = description;
}
