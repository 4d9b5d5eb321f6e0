using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using App.Comparison;
using App.NameResolution;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol
{
  public abstract partial class ObjectSymbolizer
  {
    /// <summary>
    /// The candidates whose name or id and whose written qualification fit the reference, before
    /// any scope is applied.
    /// </summary>
    internal static IEnumerable<int> MatchingCandidates(IObjectSymbolizerContext input, ObjectReference referred) =>
      new ResolutionSequences.ObjectReferenceSequence(input, referred, null, input.CandidateSymbols(referred), null, 0, 0);

    /// <summary>
    /// Resolves a reference without a referrer: None when nothing fits, One when exactly one object
    /// fits, Many when the reference is ambiguous.
    /// </summary>
    public static Ambiguity<int> TryContextFreeObjectSymbol(IObjectSymbolizerContext input, ObjectReference referred)
    {
      using IEnumerator<int> found = MatchingCandidates(input, referred).GetEnumerator();
      if (!found.MoveNext())
        return Ambiguity<int>.None;
      int first = found.Current;
      return found.MoveNext() ? Ambiguity<int>.Many : Ambiguity<int>.NewOne(first);
    }

    /// <summary>
    /// Resolves a reference made from an object in the given module and namespace. Only objects in
    /// the referrer module's known scope count. A name reference is then narrowed by namespace: a
    /// qualified name searches its own prefix, an unqualified one the referrer's namespace and its
    /// usings (objects declared outside any namespace are visible everywhere); an id reference is
    /// not namespace-bound. With a referrer namespace, a candidate of that same namespace wins.
    /// Otherwise one remaining candidate is the answer; between several, those not removed as
    /// obsolete are preferred (unless the referrer is itself removed), then the one declared in the
    /// referrer's own module. Anything still ambiguous yields ValueNone.
    /// </summary>
    public static FSharpValueOption<int> TryObjectSymbol(
      IObjectSymbolizerContext input,
      Guid referrerModuleId,
      FSharpOption<QualifiedName> referrerNamespace,
      FSharpList<QualifiedName> referrerUsings,
      ObsoleteState referrerObsoleteState,
      FSharpOption<CodeunitSubtype> referrerCodeunitSubtype,
      ObjectType referrerObjectType,
      ObjectReference referred
    )
    {
      if (Volatile.Read(ref InitializationGuard) < 1)
      {
        LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
      }
      IEnumerable<int> matching = MatchingCandidates(input, referred);
      FSharpFunc<int, int> declaringObject = FSharpFunc<int, int>.FromConverter(static symbol => symbol);
      IEnumerable<int> inScope;
      if (referred.Reference.IsIdReference)
      {
        inScope = matching.Where(candidate => input.IsObjectInKnownScope(referrerModuleId, candidate));
      }
      else
      {
        QualifiedName reference = referred.Reference.qname;
        Lazy<FSharpList<QualifiedName>> namespaceAndUsings = LazyExtensions.Create<FSharpList<QualifiedName>>(
          new ResolutionSequences.ParentNamespaceUsings(referrerNamespace, referrerUsings, reference)
        );
        inScope = new ResolutionSequences.ScopedCandidateSequence<int>(
          input, matching, declaringObject, referrerModuleId, referrerNamespace, reference, namespaceAndUsings, null, 0, 0
        );
        if (referrerNamespace != null)
        {
          return ReferenceResolution.SelectInNamespace<int>(referrerNamespace, input, declaringObject, inScope, null);
        }
      }
      List<int> candidates = inScope.ToList();
      if (candidates.Count > 1 && referrerObsoleteState.Tag != ObsoleteState.Tags.Removed)
      {
        List<int> notRemoved = candidates.Where(candidate =>
          input.TryObsoleteState(candidate) is not { Value: { Tag: ObsoleteState.Tags.Removed } }).ToList();
        if (notRemoved.Count > 0)
          candidates = notRemoved;
      }
      if (candidates.Count > 1)
      {
        List<int> ownModule = candidates.Where(candidate => input.ModuleId(candidate) == referrerModuleId).ToList();
        if (ownModule.Count > 0)
          candidates = ownModule;
      }
      return candidates.Count == 1
        ? FSharpValueOption<int>.NewValueSome(candidates[0])
        : FSharpValueOption<int>.ValueNone;
    }
  }
}
