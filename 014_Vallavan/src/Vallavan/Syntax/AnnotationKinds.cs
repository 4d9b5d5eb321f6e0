using System.Collections.Frozen;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Reflection;
using static Microsoft.FSharp.Core.ByRefKinds;
using static Microsoft.FSharp.Core.OptimizedClosures;
using static Microsoft.FSharp.Core.Operators;
using static Microsoft.FSharp.Collections.ListModule;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using System.IO;
using System.Text.Json;
using Xml = System.Xml.Linq;
using System;
using System.Linq;
using System.Xml;
using Vallavan;
using Vallavan.Basis;

namespace Vallavan.Syntax;

/// <summary>The lexical vocabulary of Vallavan meta-data: the <c>#</c>-prefixed
/// <see cref="AnnotationKind">annotation tokens</see>.</summary>
[RequireQualifiedAccess]
public static class AnnotationKinds {
    /// <summary>Lookup from an annotation token's source text (the full
    /// <c>#</c>-prefixed token, e.g. <c>"#param"</c>, <c>"#end-param"</c>,
    /// <c>"#line-comment"</c>) to its <see cref="AnnotationKind"/>
    /// value.</summary>
    public static FrozenDictionary<string, AnnotationKind> Map { get; } = new[] {
        KeyValuePair.Create("#defuse", AnnotationKind.Defuse),
        KeyValuePair.Create("#use", AnnotationKind.Use),
        KeyValuePair.Create("#generics", AnnotationKind.Generics),
        KeyValuePair.Create("#internal", AnnotationKind.Internal),
        KeyValuePair.Create("#end-class", AnnotationKind.EndClass),
        KeyValuePair.Create("#base-interface", AnnotationKind.BaseInterface),
        KeyValuePair.Create("#end-trait", AnnotationKind.EndTrait),
        KeyValuePair.Create("#param", AnnotationKind.Param),
        KeyValuePair.Create("#end-param", AnnotationKind.EndParam),
        KeyValuePair.Create("#variadic", AnnotationKind.Variadic),
        KeyValuePair.Create("#end-variadic", AnnotationKind.EndVariadic),
        KeyValuePair.Create("#extends", AnnotationKind.Extends),
        KeyValuePair.Create("#out", AnnotationKind.Out),
        KeyValuePair.Create("#end-module", AnnotationKind.EndModule),
        KeyValuePair.Create("#variable-reference", AnnotationKind.VarRef),
        KeyValuePair.Create("#function-reference", AnnotationKind.FunRef),
        KeyValuePair.Create("#shape-reference", AnnotationKind.ShapeRef),
        KeyValuePair.Create("#end-do", AnnotationKind.EndDo),
        KeyValuePair.Create("#v-declaration", AnnotationKind.VDeclaration),
        KeyValuePair.Create("#end-v", AnnotationKind.EndV),
        KeyValuePair.Create("#line-comment", AnnotationKind.LineComment),
        KeyValuePair.Create("#block-comment", AnnotationKind.BlockComment),
        KeyValuePair.Create("#balanced-delimiters", AnnotationKind.BalancedDelimiters),
        KeyValuePair.Create("#escape-sequence", AnnotationKind.EscapeSequence),
        KeyValuePair.Create("#line-break", AnnotationKind.LineBreak),
        KeyValuePair.Create("#v-ref", AnnotationKind.VRef),
        KeyValuePair.Create("#extra-scope-open", AnnotationKind.ExtraScopeOpen),
        KeyValuePair.Create("#end-extra-scope", AnnotationKind.EndExtraScope),
        KeyValuePair.Create("#trait-reference", AnnotationKind.TraitRef),
        KeyValuePair.Create("#standalone", AnnotationKind.Standalone),
        KeyValuePair.Create("#standalone-end", AnnotationKind.StandaloneEnd),
        KeyValuePair.Create("#standalone-continuation", AnnotationKind.StandaloneContinuation),
        KeyValuePair.Create("#in-text-line", AnnotationKind.InTextLine),
        KeyValuePair.Create("#in-text-end", AnnotationKind.InTextEnd),
        KeyValuePair.Create("#reference-value", AnnotationKind.RefV),
        KeyValuePair.Create("#reference-dereference", AnnotationKind.RefDeref),
    }.ToFrozenDictionary(StringComparer.Ordinal);

    /// <summary>Mutable copy of <see cref="Map"/> for internal
    /// callers.</summary>
    internal static Dictionary<string, AnnotationKind> MutableMap { get; } = new Dictionary<string, AnnotationKind>(Map, StringComparer.Ordinal);

    /// <summary>Every <see cref="AnnotationKind"/> case.</summary>
    internal static AnnotationKind[] AllKinds { get; } = Enum.GetValues<AnnotationKind>();

    /// <summary>Parse an annotation token's source text into an
    /// <see cref="AnnotationKind"/>, erring as a <c>ValueOption</c> on an
    /// unrecognized token.</summary>
    /// <param name="name">The source text of an annotation token (e.g.
    /// <c>"#param"</c>).</param>
    /// <returns>The matching case on success; <c>ValueNone</c> on any
    /// token not declared in the <c>#</c>-prefixed vocabulary.</returns>
    public static FSharpValueOption<AnnotationKind> TryParse(string name) =>
        Map.TryGetValue(name, out AnnotationKind k) ? FSharpValueOption<AnnotationKind>.NewValueSome(k) : FSharpValueOption<AnnotationKind>.ValueNone;
}
