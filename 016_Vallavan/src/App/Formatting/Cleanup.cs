/*
 * Scans a list of tagged dispose actions for any entry that still holds a captured context, and
 * caches Guid comparer and equality-comparer instances built from function objects. It also
 * defines three small function objects. One runs a default handler and stores its result in a
 * shared reference cell for the caller to read afterwards. One rejects every (context, exception)
 * pair, and one runs the delayed action carried in a (context, action) tuple.
 */
using System;
using System.Collections.Generic;
using Vallavan.Basis;

namespace App.Formatting
{
    internal static class CapturedContextChecker
    {
        internal static bool ContainsCapturedContext(Microsoft.FSharp.Collections.FSharpList<Vallavan.Basis.Cleanup.TaggedDisposeAction<string>> list)
        {
          // An F# list ends at the empty node, whose TailOrNull is null, so the loop visits each
          // element once and an empty list returns false without reading any head.
          while (list.TailOrNull != null)
          {
            // Stops at the first element whose originalContext is set; in a three-element list
            // where only the second is set, the third is never inspected.
            if (list.HeadOrDefault.originalContext != null)
            {
              return true;
            }
            list = list.TailOrNull;
          }
          return false;
        }

    }
}

namespace AgentRuntime
{
    internal static class GuidComparerHolder
    {
        /// <summary>
        /// Built once in the static initializer from the singleton GuidComparer closure;
        /// Comparers.Guid hands out this same instance on every access.
        /// </summary>
        internal static readonly IComparer<Guid> Comparer = LambdaComparer<Guid>.New(Comparers.GuidComparer.Instance);

    }

    internal static class GuidEqualityHolder
    {
        [Obsolete("Use EqualityComparer<ModuleId|Guid>.Default instead")]
        internal static readonly IEqualityComparer<Guid> Comparer = LambdaEqualityComparer<Guid>.New(EqualityComparers.GuidEqualityFunc.Instance, EqualityComparers.GuidHashFunc.Instance);

    }

    internal static class ClosureHelpers
    {
        [Serializable]
        internal sealed class DefaultHandlerClosure<TResult> : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
        {
          public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, TResult> defaultHandler;
          public Microsoft.FSharp.Core.FSharpRef<TResult> result;
          internal DefaultHandlerClosure(Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, TResult> defaultHandler, Microsoft.FSharp.Core.FSharpRef<TResult> result)
          {
            this.defaultHandler = defaultHandler;
            this.result = result;
          }

          public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
          {
            // F# represents unit as null, so null is passed as the handler's argument and also
            // returned as this closure's result.
            this.result.contents = this.defaultHandler.Invoke(null);
            return null;
          }

        }
        [Serializable]
        internal sealed class AlwaysFalseFilter<ctx> : Microsoft.FSharp.Core.FSharpFunc<System.Tuple<ctx,
        System.Exception>, bool>
        {
          internal static readonly AlwaysFalseFilter<ctx> Instance = new AlwaysFalseFilter<ctx>();
          public override bool Invoke(
            System.Tuple<ctx,
            System.Exception> failure)
          {
            return false;
          }

        }
        [Serializable]
        internal sealed class TupledThunkInvoker<ctx> : Microsoft.FSharp.Core.FSharpFunc<
        System.Tuple<ctx,
        Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>>, Microsoft.FSharp.Core.Unit>
        {
          internal static readonly TupledThunkInvoker<ctx> Instance = new TupledThunkInvoker<ctx>();
          public override Microsoft.FSharp.Core.Unit Invoke(
            System.Tuple<ctx,
            Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>> tupledArg)
          {
            Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> invokeDelayed = tupledArg.Item2;
            // The context in Item1 is ignored; only the action in Item2 runs.
            return invokeDelayed.Invoke(null);
          }

        }
    }
}
