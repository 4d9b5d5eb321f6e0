/*
 * Helpers that decide which candidate objects an AL reference may resolve to, by comparing
 * namespaces. MatchCandidateObject and FilterByNamespaceScope each test a single candidate. They
 * return it in ValueSome when it passes and ValueNone when it fails. SelectInNamespace picks one
 * candidate from many and keeps its running state in mutable cells that
 * RecordSameNamespaceCandidate and RecordFirstResult update as it walks the candidates. Every
 * namespace comparison goes through SameNamespace. A candidate's namespace always comes from
 * IObjectSymbolizerContext.Namespace, where null means the object declares none.
 */
using IcedTasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;
using System;
using System.Collections.Concurrent;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core.CompilerServices;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace App.Comparison;

static class ReferenceResolution
{
    /// <summary>
    /// Namespaces are the same when their segments have the same names, ignoring case as AL does;
    /// where each was written (a namespace declaration, a using, a qualified reference) plays no
    /// part.
    /// </summary>
    internal static bool SameNamespace(QualifiedName a, QualifiedName b) =>
        a.Identifiers.Length == b.Identifiers.Length
        && System.Linq.Enumerable.All(System.Linq.Enumerable.Range(0, a.Identifiers.Length),
            i => string.Equals(a.Identifiers[i].Name, b.Identifiers[i].Name, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// Walks the F# list from head to tail and reports whether any entry names the same namespace
    /// as the candidate; an empty list gives false. A cell whose TailOrNull is null is the empty
    /// end of the list, so the loop stops there without reading its head.
    /// </summary>
    internal static bool ContainsNamespace(Vallavan.Syntax.QualifiedName candidateObjectNamespace, FSharpList<Vallavan.Syntax.QualifiedName> list)
    {
        while (true)
        {
            if (list.TailOrNull != null)
            {
                var list_ = list;
                var tl = list_.TailOrNull;
                var hd = list_.HeadOrDefault;
                var scopedNamespace = hd;
                if (SameNamespace(scopedNamespace, candidateObjectNamespace))
                {
                    return true;
                }
                else
                {
                    list = tl;
                }
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Yields the index only when exactly one match was counted. A count of 1 with first 7 gives
    /// ValueSome 7, while a count of 0 or 2 gives ValueNone, so a missing match and an ambiguous
    /// one look the same to the caller.
    /// </summary>
    internal static FSharpValueOption<int> TrySingleIndex(int count, int first)
        => count switch
        {
            1 => FSharpValueOption<int>.NewValueSome(first),
            _ => FSharpValueOption<int>.ValueNone,
        };

    /// <summary>
    /// Tests whether one candidate object can satisfy the referred object and returns the
    /// candidate's index or ValueNone. The checks run from most to least permissive, and the first
    /// one that decides ends the method.
    /// </summary>
    internal static FSharpValueOption<int> MatchCandidateObject(IObjectSymbolizerContext input, ObjectReference referredObject, Activity span, int candidateObject)
    {
        QualifiedObjectReference objectReference;
        // Candidate details are looked up and recorded as a trace event only when tracing is
        // active; with a null span the object reference is never fetched.
        if (span != null)
        {
            objectReference = input.ObjectReference(candidateObject);
            Vallavan.Basis.Typex_OTel.AddEvent<object>(span, "Candidate", (IEnumerable<Tuple<string, object>>)new App.NameResolution.ResolutionSequences.CandidateDetailsSequence(input, candidateObject, objectReference, 0, null));
        }
        Reference referredComponent;
        referredComponent = referredObject.Reference;
        // A reference whose case has tag 0 carries no qualified name to check, so the candidate
        // passes.
        if (referredComponent.Tag == 0)
        {
            return FSharpValueOption<int>.NewValueSome(candidateObject);
        }
        QualifiedName qualifiedPart;
        qualifiedPart = referredComponent.qname;
        // A name of at most one segment matches a candidate declared outside any namespace; a
        // candidate that has a namespace falls through to the qualification check.
        if (qualifiedPart.Identifiers.Length <= 1 && input.Namespace(candidateObject) == null)
        {
            return FSharpValueOption<int>.NewValueSome(candidateObject);
        }
        QualifiedName qualification;
        var matchValue = Vallavan.Syntax.Typex_Reference.TryGetQualification(referredObject.Reference);
        // With no qualification to compare against, the candidate is accepted.
        if (matchValue.Tag == 0)
        {
            return FSharpValueOption<int>.NewValueSome(candidateObject);
        }
        qualification = matchValue.Item;
        FSharpOption<QualifiedName> declaringObjectScope;
        var matchValue_1 = input.Namespace(candidateObject);
        // A qualified reference never matches an object that declares no namespace.
        if (matchValue_1 == null)
        {
            return FSharpValueOption<int>.ValueNone;
        }
        declaringObjectScope = matchValue_1;
        return SameNamespace(qualification, declaringObjectScope.Value)
            ? FSharpValueOption<int>.NewValueSome(candidateObject)
            : FSharpValueOption<int>.ValueNone;
    }

    internal static bool ContainsNamespaceInScope(Vallavan.Syntax.QualifiedName candidateObjectNamespace, FSharpList<Vallavan.Syntax.QualifiedName> list)
    {
        while (true)
        {
            if (list.TailOrNull != null)
            {
                var list_ = list;
                var tl = list_.TailOrNull;
                var hd = list_.HeadOrDefault;
                var scopedNamespace = hd;
                if (SameNamespace(scopedNamespace, candidateObjectNamespace))
                {
                    return true;
                }
                else
                {
                    list = tl;
                }
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Keeps a candidate only if its object's namespace is reachable from the referrer, and returns
    /// the candidate value itself rather than its index. The referrer's namespace decides which
    /// rule applies.
    /// </summary>
    internal static FSharpValueOption<T> FilterByNamespaceScope<T>(FSharpOption<Vallavan.Syntax.QualifiedName> referrerNamespace, QualifiedName reference, IObjectSymbolizerContext input, Lazy<FSharpList<Vallavan.Syntax.QualifiedName>> inScopeNamespaces, T candidate, int candidateObject, Unit unitVar)
    {
        if (referrerNamespace == null)
        {
            FSharpValueOption<QualifiedName> partOfRefererNamespaceOption;
            // With no referrer namespace, the namespace comes from the reference itself: for
            // Sales.Posting.Customer the prefix Sales.Posting must equal the object's namespace. A
            // one-segment reference has no prefix, so any candidate passes.
            partOfRefererNamespaceOption = reference.Identifiers.Length > 1
                ? FSharpValueOption<QualifiedName>.NewValueSome(new QualifiedName(reference.Identifiers.Slice(0, reference.Identifiers.Length - 1)))
                : FSharpValueOption<QualifiedName>.ValueNone;
            if (partOfRefererNamespaceOption.Tag == 0)
            {
                return FSharpValueOption<T>.NewValueSome(candidate);
            }
            var partOfReferenceNamespace = partOfRefererNamespaceOption.Item;
            FSharpOption<QualifiedName> lookupObjectNamespace;
            var matchValue = input.Namespace(candidateObject);
            if (matchValue == null)
            {
                return FSharpValueOption<T>.ValueNone;
            }
            lookupObjectNamespace = matchValue;
            return SameNamespace(partOfReferenceNamespace, lookupObjectNamespace.Value)
                ? FSharpValueOption<T>.NewValueSome(candidate)
                : FSharpValueOption<T>.ValueNone;
        }
        else
        {
            FSharpOption<QualifiedName> lookupObjectNamespace;
            var matchValue_2 = input.Namespace(candidateObject);
            if (matchValue_2 == null)
            {
                return FSharpValueOption<T>.ValueNone;
            }
            lookupObjectNamespace = matchValue_2;
            // The lazy in-scope list is forced only in this branch, so a referrer without a
            // namespace never builds it.
            return ReferenceResolution.ContainsNamespaceInScope(lookupObjectNamespace.Value, inScopeNamespaces.Value)
                ? FSharpValueOption<T>.NewValueSome(candidate)
                : FSharpValueOption<T>.ValueNone;
        }
    }

    /// <summary>
    /// True when every element satisfies the predicate, and also true for an empty list. It stops
    /// at the first element that fails, so the predicate is never called on the elements after it.
    /// </summary>
    internal static bool AllMatch<T>(FSharpFunc<T, bool> predicate, FSharpList<T> list)
    {
        while (true)
        {
            if (list.TailOrNull != null)
            {
                var tl = list.TailOrNull;
                var hd = list.HeadOrDefault;
                if (!predicate.Invoke(hd))
                {
                    return false;
                }
                list = tl;
            }
            else
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Returns whether the candidate's declaring object belongs to a module other than the
    /// referrer's, together with that module id and the declaring object's index. The modules are
    /// compared by Guid.
    /// </summary>
    internal static (bool, Guid, int) ResolveModuleCrossing<T>(Guid referrerModuleId, IObjectSymbolizerContext input, FSharpFunc<T, int> declaringObject, T candidate)
    {
        var candidateDeclaringObject = declaringObject.Invoke(candidate);
        var candidateDeclaringObjectModule = input.ModuleId(candidateDeclaringObject);

        return (candidateDeclaringObjectModule != referrerModuleId, candidateDeclaringObjectModule, candidateDeclaringObject);
    }

    /// <summary>
    /// Picks among the in-scope candidates of a referrer that has a namespace: a candidate declared
    /// in the referrer's own namespace wins, and two of them make the reference ambiguous
    /// (ValueNone); without one, the first candidate in scope is taken.
    /// </summary>
    internal static FSharpValueOption<T> SelectInNamespace<T>(FSharpOption<QualifiedName> referrerNamespace, IObjectSymbolizerContext input, FSharpFunc<T, int> declaringObject, IEnumerable<T> candidatesInScope, Activity span)
    {
        // Mutable cells shared with the two Record helpers. error is set once a second
        // same-namespace candidate appears, and each result cell keeps the first candidate of its
        // kind.
        var error = new FSharpRef<bool>(false);
        var firstSameNamespaceResult = new FSharpRef<FSharpValueOption<T>>(FSharpValueOption<T>.ValueNone);
        var firstResult = new FSharpRef<FSharpValueOption<T>>(FSharpValueOption<T>.ValueNone);
        foreach (var candidate in candidatesInScope)
        {
            // A candidate whose declaring object has no namespace always counts as outside the
            // referrer's namespace. referrerNamespace must be Some, because its Value is read for
            // every candidate.
            var candidateNamespace = input.Namespace(declaringObject.Invoke(candidate));
            if (candidateNamespace != null && SameNamespace(candidateNamespace.Value, referrerNamespace.Value))
                RecordSameNamespaceCandidate(error, firstSameNamespaceResult, candidate);
            else
                RecordFirstResult(firstResult, candidate);
        }
        // Example: candidates X (same namespace), Y (other) and Z (same) set error at Z and give
        // ValueNone. Candidates Y then X give X, even though Y came first.
        if (error.contents)
            return FSharpValueOption<T>.ValueNone;
        return firstSameNamespaceResult.contents.IsSome ? firstSameNamespaceResult.contents : firstResult.contents;
    }

    /// <summary>
    /// Stores the first same-namespace candidate; any later one sets the ambiguity flag and leaves
    /// the stored value unchanged.
    /// </summary>
    internal static void RecordSameNamespaceCandidate<T>(FSharpRef<bool> error, FSharpRef<FSharpValueOption<T>> firstSameNamespaceResult, T candidate)
    {
        var candidateId = firstSameNamespaceResult.contents;
        if (candidateId.Tag == 0)
        {
            firstSameNamespaceResult.contents = FSharpValueOption<T>.NewValueSome(candidate);
        }
        else
        {
            error.contents = true;
        }
    }

    /// <summary>
    /// Stores only the first candidate it is given; later calls leave the cell as it is.
    /// </summary>
    internal static void RecordFirstResult<T>(FSharpRef<FSharpValueOption<T>> firstResult, T candidate)
    {
        var candidateId_1 = firstResult.contents;
        if (candidateId_1.Tag == 0)
        {
            firstResult.contents = FSharpValueOption<T>.NewValueSome(candidate);
        }
    }
}
