/*
 * Defines three immutable record types with the same shape: each holds one Identifier and an F#
 * list of further Identifiers, set once in the constructor and exposed through read-only
 * properties. Because the shapes match, only the type itself tells a KeyStep, FieldGroupStep and
 * FieldGroupModificationStep apart, so callers can tell them apart by type test. Each type prints
 * itself through F# structured formatting and carries F# record metadata, so F# tooling treats it
 * as a record.
 */
using System;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using Microsoft.FSharp.Collections;
using System.Diagnostics;
using CodeAnalysis = System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Semantics;

/// <summary>
/// Serializable plus the RecordType mapping lets F# reflection and printers treat this class as a
/// record whose fields are ordered by the Field indices on the properties below.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class KeyStep
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Identifier identifier;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<Identifier> fields;
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Identifier Identifier
    {
        [DebuggerNonUserCode]
        get
        {
            return this.identifier;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpList<Identifier> Fields
    {
        [DebuggerNonUserCode]
        get
        {
            return this.fields;
        }
    }

    /// <summary>
    /// DynamicDependency keeps every public and non-public field and property through trimming,
    /// since the reflection-based printing in ToString reads them at run time.
    /// </summary>
    [CodeAnalysis::DynamicDependency(CodeAnalysis::DynamicallyAccessedMemberTypes.PublicFields | CodeAnalysis::DynamicallyAccessedMemberTypes.NonPublicFields | CodeAnalysis::DynamicallyAccessedMemberTypes.NonPublicProperties | CodeAnalysis::DynamicallyAccessedMemberTypes.PublicProperties, typeof(KeyStep))]
    public KeyStep(Identifier identifier, FSharpList<Identifier> fields)
    {
        this.identifier = identifier;
        this.fields = fields;
    }

    public override string ToString()
    {
        // %+A renders the record together with its field names, so the output shows both
        // Identifier and Fields.
        return PrintFormatToString<FSharpFunc<KeyStep, string>>(new PrintfFormat<FSharpFunc<KeyStep, string>, Unit, string, string, KeyStep>("%+A")).Invoke(this);
    }
}

/// <summary>
/// Has the same shape as KeyStep but is a separate type, so a step's kind is carried by its type
/// rather than by a tag field.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class FieldGroupStep
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Identifier identifier;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<Identifier> fields;
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Identifier Identifier
    {
        [DebuggerNonUserCode]
        get
        {
            return this.identifier;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpList<Identifier> Fields
    {
        [DebuggerNonUserCode]
        get
        {
            return this.fields;
        }
    }

    [CodeAnalysis::DynamicDependency(CodeAnalysis::DynamicallyAccessedMemberTypes.PublicFields | CodeAnalysis::DynamicallyAccessedMemberTypes.NonPublicFields | CodeAnalysis::DynamicallyAccessedMemberTypes.NonPublicProperties | CodeAnalysis::DynamicallyAccessedMemberTypes.PublicProperties, typeof(FieldGroupStep))]
    public FieldGroupStep(Identifier identifier, FSharpList<Identifier> fields)
    {
        this.identifier = identifier;
        this.fields = fields;
    }

    public override string ToString()
    {
        // Uses the same formatting as KeyStep.ToString, so apart from the type, the output differs
        // only by field values.
        return PrintFormatToString<FSharpFunc<FieldGroupStep, string>>(new PrintfFormat<FSharpFunc<FieldGroupStep, string>, Unit, string, string, FieldGroupStep>("%+A")).Invoke(this);
    }
}

/// <summary>
/// Has the same layout as the two types above; code that needs this kind of step must test for this
/// exact type, because the fields alone cannot tell the three apart.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class FieldGroupModificationStep
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Identifier identifier;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<Identifier> fields;
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Identifier Identifier
    {
        [DebuggerNonUserCode]
        get
        {
            return this.identifier;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpList<Identifier> Fields
    {
        [DebuggerNonUserCode]
        get
        {
            return this.fields;
        }
    }

    [CodeAnalysis::DynamicDependency(CodeAnalysis::DynamicallyAccessedMemberTypes.PublicFields | CodeAnalysis::DynamicallyAccessedMemberTypes.NonPublicFields | CodeAnalysis::DynamicallyAccessedMemberTypes.NonPublicProperties | CodeAnalysis::DynamicallyAccessedMemberTypes.PublicProperties, typeof(FieldGroupModificationStep))]
    public FieldGroupModificationStep(Identifier identifier, FSharpList<Identifier> fields)
    {
        this.identifier = identifier;
        this.fields = fields;
    }

    public override string ToString()
    {
        // Each call builds a new format object and applies it to this instance, in the same %+A
        // layout as the other two step types.
        return PrintFormatToString<FSharpFunc<FieldGroupModificationStep, string>>(new PrintfFormat<FSharpFunc<FieldGroupModificationStep, string>, Unit, string, string, FieldGroupModificationStep>("%+A")).Invoke(this);
    }
}
