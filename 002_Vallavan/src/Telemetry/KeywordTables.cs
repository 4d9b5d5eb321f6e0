/*
 * Builds lookup tables once, in a static constructor that runs before any field is read.
 * Type-definition union case names pass through a four-stage map/filter pipeline into a
 * case-insensitive keyword set. An excluded-name set, the union case list and an empty
 * conditional-compilation state are built beside it.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Reflection;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Reflection;
using Vallavan.Syntax;
using LexicalColoring = Vallavan.Services.WorkspaceQuery.LexicalColoring;

namespace Telemetry {

    static class KeywordTables {

       /// <summary>
       /// OrdinalIgnoreCase makes lookups ignore case, and names that differ only in case collapse
       /// into one entry.
       /// </summary>
       [DebuggerBrowsable(DebuggerBrowsableState.Never)]
       internal static readonly HashSet<string> CaseInsensitiveKeywords;
        
       [DebuggerBrowsable(DebuggerBrowsableState.Never)]
       internal static readonly FSharpSet<string> ExcludedCaseNames;
        
       [DebuggerBrowsable(DebuggerBrowsableState.Never)]
       internal static readonly UnionCaseInfo[] TypeDefinitionCases;
        
       [DebuggerBrowsable(DebuggerBrowsableState.Never)]
       internal static readonly ConditionalCompilationState EmptyConditionalState;
        
       /// <summary>
       /// Mutable and never assigned in the static constructor, so it starts at 0.
       /// </summary>
       [DebuggerBrowsable(DebuggerBrowsableState.Never)]
       internal static int Revision;

        static KeywordTables()
        {
            // Nested Cons calls build a four-element list, which the set then stores in sorted
            // order.
            ExcludedCaseNames = new FSharpSet<string>((IEnumerable<string>)FSharpList<string>.Cons("TemporaryRecord", FSharpList<string>.Cons("SimpleUnspecified", FSharpList<string>.Cons("Generic", FSharpList<string>.Cons("Any", FSharpList<string>.Empty)))));
            LexicalColoring.KeywordPredicate keywordPredicate = LexicalColoring.KeywordPredicate.Instance;
            LexicalColoring.NameTransform nameTransform = LexicalColoring.NameTransform.Instance;
            LexicalColoring.NameSelector nameSelector = LexicalColoring.NameSelector.Instance;
            // A null option stands for F#'s None, so the default binding flags apply.
            TypeDefinitionCases = FSharpType.GetUnionCases(typeof(TypeDefinition), (FSharpOption<BindingFlags>)null);
            // Reads LexicalColoring's own case list, not the field set on the line above. The
            // innermost step runs first: read names, select, transform, then keep keywords.
            IEnumerable<string> keywords = SeqModule.Filter<string>((FSharpFunc<string, bool>)keywordPredicate, (IEnumerable<string>)SeqModule.Map<string, string>((FSharpFunc<string, string>)nameTransform, (IEnumerable<string>)SeqModule.Filter<string>((FSharpFunc<string, bool>)nameSelector, (IEnumerable<string>)SeqModule.Map<UnionCaseInfo, string>((FSharpFunc<UnionCaseInfo, string>)LexicalColoring.UnionCaseNameReader.Instance, (IEnumerable<UnionCaseInfo>)Vallavan.Services.WorkspaceQuery.LexicalColoring.TypeDefinitionCases))));
            // Seq pipelines are lazy, so the whole chain is first evaluated here, when the HashSet
            // enumerates it.
            CaseInsensitiveKeywords = new HashSet<string>((IEnumerable<string>)keywords, (IEqualityComparer<string>)StringComparer.OrdinalIgnoreCase);
            // Starts with no defined preprocessor symbols and an empty frame stack.
            EmptyConditionalState = new ConditionalCompilationState((FSharpSet<PreprocessorSymbol>)SetModule.Empty<PreprocessorSymbol>(), ImmutableStack<ConditionalComponentStackFrame>.Empty);
        }
    }
}
