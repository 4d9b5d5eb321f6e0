/*
 * Resolves references made by an object into object symbol ids, and chooses among .NET type
 * candidates. Each TryObjectSymbol overload reads the referrer's module, namespace, usings,
 * obsolete state, codeunit subtype and object type from the context, then passes them to the
 * overload that takes those values; a node that is already symbolic is returned at once.
 * TryDotNetType narrows the candidates to those in scope. It then either selects within the
 * referrer's namespace or, when all remaining candidates are the same .NET type, picks the one
 * with the lowest module-crossing priority. Diagnostics are printed to the console under a static
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using App.Comparison;
using App.NameResolution;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol
{
  [Serializable]
  public abstract partial class ObjectSymbolizer
  {
    internal static Trace<ObjectSymbolizer> trace;
    /// <summary>
    /// Process-wide switch, written with plain assignments by the two methods below and read by
    /// TryObjectSymbol.
    /// </summary>
    internal static bool DIAGNOSTICS_ENABLED;
    /// <summary>
    /// Read with Volatile.Read. A value below 1 makes the guarded methods call FailStaticInit,
    /// which throws, instead of going on.
    /// </summary>
    internal static int InitializationGuard;

    static ObjectSymbolizer()
    {
      // Writing and then reading this static field of ResolutionSequences runs that type's static
      // initialization when this class is first initialized.
      ResolutionSequences.InitCount = 0;
      _ = ResolutionSequences.InitCount;
    }

    public static void EnableDiagnostics()
    {
      if (Volatile.Read(ref InitializationGuard) < 1)
      {
        LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
      }
      DIAGNOSTICS_ENABLED = true;
    }
    public static void DisableDiagnostics()
    {
      if (Volatile.Read(ref InitializationGuard) < 1)
      {
        LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
      }
      DIAGNOSTICS_ENABLED = false;
    }
    public static FSharpValueOption<t> TryDotNetType<t>(
      IObjectSymbolizerContext input,
      IEnumerable<t> candidates,
      FSharpFunc<t, int> declaringObject,
      FSharpFunc<t, FSharpFunc<t, bool>> isSameDotNetType,
      Guid referrerModuleId,
      FSharpOption<QualifiedName> referrerNamespace,
      FSharpList<QualifiedName> referrerUsings,
      QualifiedName reference
    )
    {
      // The namespace-and-usings list is built at most once, and only when the scoped candidate
      // sequence first asks for it.
      Lazy<FSharpList<QualifiedName>> namespaceAndUsings = LazyExtensions.Create<FSharpList<QualifiedName>>(
        new ResolutionSequences.ParentNamespaceUsings(referrerNamespace, referrerUsings, reference)
      );
      // The filtering is deferred: it runs only when this sequence is enumerated, either by
      // SelectInNamespace or by ToList below.
      IEnumerable<t> candidatesInScope = new ResolutionSequences.ScopedCandidateSequence<t>(
        input,
        candidates,
        declaringObject,
        referrerModuleId,
        referrerNamespace,
        reference,
        namespaceAndUsings,
        null,
        0,
        default
      );
      // When the referrer has a namespace, the choice is left entirely to SelectInNamespace.
      if (referrerNamespace != null)
      {
        return ReferenceResolution.SelectInNamespace<t>(referrerNamespace, input, declaringObject, candidatesInScope, null);
      }
      FSharpList<t> found = SeqModule.ToList<t>(candidatesInScope);
      // An F# list has a null tail only when it is empty, so no candidates in scope gives
      // ValueNone.
      if (found.TailOrNull == null)
      {
        return FSharpValueOption<t>.ValueNone;
      }
      FSharpList<t> rest = found.TailOrNull;
      t first = found.HeadOrDefault;
      FSharpFunc<t, bool> isSameAsFirst = isSameDotNetType.Invoke(first);
      // A result is returned only when every other candidate is the same .NET type as the first.
      // For example, two entries of one type lead to a choice between them, while entries of two
      // different types are ambiguous and yield ValueNone.
      if (ReferenceResolution.AllMatch<t>(isSameAsFirst, rest))
      {
        t best = first;
        ValueTuple<bool, Guid, int> bestPriority = ReferenceResolution.ResolveModuleCrossing<t>(referrerModuleId, input, declaringObject, first);
        foreach (t candidate in rest)
        {
          ValueTuple<bool, Guid, int> priority = ReferenceResolution.ResolveModuleCrossing<t>(referrerModuleId, input, declaringObject, candidate);
          // ValueTuple compares element by element: the bool first (false before true), then the
          // Guid, then the int. Only a strictly lower priority replaces the best, so on a tie the
          // earlier candidate stays. For example, (false, g, 2) beats (true, g, 0).
          if (priority.CompareTo(bestPriority) < 0)
          {
            best = candidate;
            bestPriority = priority;
          }
        }
        return FSharpValueOption<t>.NewValueSome(best);
      }
      return FSharpValueOption<t>.ValueNone;
    }
    public static FSharpValueOption<int> TryObjectSymbol(IObjectSymbolizerContext input, int referrer, ObjectReference referred)
    {
      if (Volatile.Read(ref InitializationGuard) < 1)
      {
        LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
      }
      if (DIAGNOSTICS_ENABLED)
      {
        // Prints the referrer's id and quoted reference, then the referred reference, before any
        // resolution happens.
        Console.WriteLine();
        QualifiedObjectReference qualifiedObjectReference = input.ObjectReference(referrer);
        Console.WriteLine("TryObjectSymbol:");
        Console.WriteLine(
          string.Concat(
            "    referrer = ",
            referrer.ToString(null, CultureInfo.InvariantCulture),
            " - ",
            qualifiedObjectReference.FormatQuoted
          )
        );
        Console.WriteLine(
          string.Concat(
            "    referred = ",
            string.Concat(Typex_ObjectReference.Format(referred), " ", Typex_Reference.Format(referred.Reference))
          )
        );
      }
      Guid moduleId = input.ModuleId(referrer);
      FSharpOption<QualifiedName> referrerNamespace = input.Namespace(referrer);
      FSharpList<QualifiedName> referrerUsings = input.Usings(referrer);
      FSharpOption<ObsoleteState> obsoleteState = input.TryObsoleteState(referrer);
      // A referrer with no recorded obsolete state is treated as ObsoleteState.No.
      ObsoleteState referrerObsoleteState = obsoleteState != null ? obsoleteState.Value : ObsoleteState.No;
      FSharpOption<CodeunitSubtype> codeunitSubtype = input.TryCodeunitSubtype(referrer);
      ObjectType type = input.ObjectType(referrer);
      return TryObjectSymbol(input, moduleId, referrerNamespace, referrerUsings, referrerObsoleteState, codeunitSubtype, type, referred);
    }
    public static FSharpValueOption<int> TryObjectSymbol(IObjectSymbolizerContext input, int referrer, ObjectGraphNode referred)
    {
      ObjectGraphNode.Syntactic syntactic;
      // A symbolic node already carries its symbol id, so no lookup is needed. Unlike the
      // ObjectReference overload, this one reads neither the guard nor the diagnostics flag.
      if (referred is ObjectGraphNode.Symbolic symbolic)
      {
        return FSharpValueOption<int>.NewValueSome(symbolic.item);
      }
      // Any node that is not Symbolic is taken to be Syntactic, and the cast throws for any other
      // case.
      syntactic = (ObjectGraphNode.Syntactic)referred;
      ObjectReference item = syntactic.item;
      Guid moduleId = input.ModuleId(referrer);
      FSharpOption<QualifiedName> referrerNamespace = input.Namespace(referrer);
      FSharpList<QualifiedName> referrerUsings = input.Usings(referrer);
      FSharpOption<ObsoleteState> obsoleteState = input.TryObsoleteState(referrer);
      ObsoleteState referrerObsoleteState = obsoleteState != null ? obsoleteState.Value : ObsoleteState.No;
      FSharpOption<CodeunitSubtype> codeunitSubtype = input.TryCodeunitSubtype(referrer);
      ObjectType type = input.ObjectType(referrer);
      return TryObjectSymbol(input, moduleId, referrerNamespace, referrerUsings, referrerObsoleteState, codeunitSubtype, type, item);
    }
  }
}
