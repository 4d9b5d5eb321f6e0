/*
 * Holds the result of parsing one source file as an immutable record of five fields: the objects,
 * an optional namespace, the using names, the compiler directives and the skipped code. The public
 * constructor stores each argument as given, without null checks, and the properties return the
 * same references. Equality walks the fields in declaration order and stops at the first mismatch,
 * while hashing folds them in reverse order. Both use FSharp.Core's generic structural routines,
 * so two distinct units built from equal lists compare equal.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A parsed AL source file: its objects, namespace, using directives, compiler directives and the
/// code that conditional compilation left out.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class ParsedCompilationUnit : IEquatable<ParsedCompilationUnit>, IStructuralEquatable
{
    /// <summary>
    /// The fields are readonly and F# lists are immutable, so the lists a unit holds cannot be
    /// replaced or resized after construction.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<AlObject> objects;
    /// <summary>
    /// None means no namespace was recorded for the file; FSharpOption represents None as null.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<QualifiedName> @namespace;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<QualifiedName> usings;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<CompilerDirective> compilerDirectives;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<SkippedCode> skippedCode;

    /// <summary>
    /// The argument order matches the field numbers given in the CompilationMapping attributes on
    /// the properties.
    /// </summary>
    public ParsedCompilationUnit(FSharpList<AlObject> objects, FSharpOption<QualifiedName> @namespace, FSharpList<QualifiedName> usings, FSharpList<CompilerDirective> compilerDirectives, FSharpList<SkippedCode> skippedCode)
    {
        this.objects = objects;
        this.@namespace = @namespace;
        this.usings = usings;
        this.compilerDirectives = compilerDirectives;
        this.skippedCode = skippedCode;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpList<AlObject> Objects => objects;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpOption<QualifiedName> Namespace => @namespace;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpList<QualifiedName> Usings => usings;

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpList<CompilerDirective> CompilerDirectives => compilerDirectives;

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public FSharpList<SkippedCode> SkippedCode => skippedCode;

    public bool Equals(ParsedCompilationUnit obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // The && chain short-circuits, so a difference in an early field, such as objects, skips
        // every later comparison.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<AlObject>>(comp, objects, obj.objects) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<QualifiedName>>(comp, @namespace, obj.@namespace) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<QualifiedName>>(comp, usings, obj.usings) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<CompilerDirective>>(comp, compilerDirectives, obj.compilerDirectives) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<SkippedCode>>(comp, skippedCode, obj.skippedCode);
    }

    public bool Equals(ParsedCompilationUnit obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ParsedCompilationUnit o && Equals(o, comp);

    public override bool Equals(object obj) => obj is ParsedCompilationUnit o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // Each step mixes the previous num into the next field's hash: num = -1640531527 + (h +
        // (num << 6) + (num >> 2)). Starting from 0, after skippedCode num is -1640531527 + h1.
        // That value is then shifted and added into the compilerDirectives hash, and so on up to
        // objects, so every field affects the result and the fold order matters.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<SkippedCode>>(comp, skippedCode) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<CompilerDirective>>(comp, compilerDirectives) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<QualifiedName>>(comp, usings) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<QualifiedName>>(comp, @namespace) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<AlObject>>(comp, objects) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ParsedCompilationUnit, string>>(new PrintfFormat<FSharpFunc<ParsedCompilationUnit, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ParsedCompilationUnit, string>>(new PrintfFormat<FSharpFunc<ParsedCompilationUnit, string>, Unit, string, string, ParsedCompilationUnit>("%+A")).Invoke(this);
    }
}
