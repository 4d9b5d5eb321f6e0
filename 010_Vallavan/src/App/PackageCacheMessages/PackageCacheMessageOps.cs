/*
 * Provides structural hashing and equality for each case of the package-cache agent message union,
 * plus helpers the agent uses for compensated async work, holder lists and commit cleanup. Hashing
 * and both equality methods switch on the message tag, cast the operands to that case's type and
 * walk the same fields, so a change to any case's fields has to be made in all three. The async
 * helpers carry a main computation, a compensation computation and three callbacks (success,
 * exception, cancellation) into closure objects. ReportCombinedOutcome takes the main result and
 * the compensation result and picks the single callback to fire. RemoveFirstMatch edits a list of
 * holder strings, and the commit deletions go through the agent's file accessor.
 */
using System;

namespace App.PackageCacheMessages {

internal static class PackageCacheMessageOps {
    /// <summary>
    /// Seeds h with the case tag and then folds each field in as h = -1640531527 + fieldHash + (h
    /// &lt;&lt; 6) + (h &gt;&gt; 2), hashing every field through comp so it stays consistent with
    /// MessagesEqualWithComparer for the same comparer. For a Start message whose reply hashes to
    /// x, h starts at 1 and ends as -1640531527 + x + 64 + 0, that is x - 1640531463.
    /// </summary>
    internal static int GetMessageHashCode(System.Collections.IEqualityComparer comp, global::Vallavan.Workspace.PackageCacheAgentMessage @this, Microsoft.FSharp.Core.Unit unitVar) {
        var h = 0;
        switch (@this.Tag) {
        case 1:
        {
                var obj = (global::Vallavan.Workspace.PackageCacheAgentMessage.Start)@this;
                // The tag seed keeps cases with equal reply values apart: Start and Stop carrying
                // the same reply differ because their seeds contribute 64 and 128 respectively.
                h = 1;
                h = (-1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit>>(comp, obj.item) + ((h << 6) + (h >> 2))));
                break;
            }

        case 2:
        {
                var obj = (global::Vallavan.Workspace.PackageCacheAgentMessage.Stop)@this;
                h = 2;
                // With seed 2 the mixing term is (2 << 6) + (2 >> 2) = 128 + 0 = 128, added to the
                // reply's hash.
                h = (-1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit>>(comp, obj.item) + ((h << 6) + (h >> 2))));
                break;
            }

        case 3:
        {
                var obj = (global::Vallavan.Workspace.PackageCacheAgentMessage.Rescan)@this;
                h = 3;
                h = (-1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit>>(comp, obj.item) + ((h << 6) + (h >> 2))));
                break;
            }

        case 4:
        {
                var obj = (global::Vallavan.Workspace.PackageCacheAgentMessage.GetOrAdd)@this;
                h = 4;
                // Fields are folded from the last to the first, item4 down to item1, so reordering
                // these lines changes every GetOrAdd hash even though equality stays the same.
                h = (-1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Vallavan.Basis.Agent.Reply<global::Vallavan.Workspace.IPackageCacheModuleAgent>>(comp, obj.item4) + ((h << 6) + (h >> 2))));
                h = (-1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.PackageSignature>>(comp, obj.item3) + ((h << 6) + (h >> 2))));
                h = (-1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.Module>>(comp, obj.item2) + ((h << 6) + (h >> 2))));
                h = (-1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Vallavan.FileSystem.IFileAccessor>(comp, obj.item1) + ((h << 6) + (h >> 2))));
                break;
            }

        case 5:
        {
                var obj = (global::Vallavan.Workspace.PackageCacheAgentMessage.AcquirePackage)@this;
                // For tag 5 the seed contributes (5 << 6) + (5 >> 2) = 320 + 1 = 321 before the
                // first field's hash is added.
                h = 5;
                h = (-1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.IPackageCachePackageHandle>>>(comp, obj.item3) + ((h << 6) + (h >> 2))));
                // The optional holder string is hashed through the generic helper with comp, so a
                // missing holder and a present one both go through the same path.
                h = (-1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, obj._holder) + ((h << 6) + (h >> 2))));
                // item1 supplies its own GetHashCode(comp) overload instead of the generic helper;
                // it is folded in last, while the equality methods compare it first.
                h = (-1640531527 + (obj.item1.GetHashCode(comp) + ((h << 6) + (h >> 2))));
                break;
            }

        case 6:
        {
                var obj = (global::Vallavan.Workspace.PackageCacheAgentMessage.ReleasePackage)@this;
                h = 6;
                h = (-1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit>>(comp, obj.item3) + ((h << 6) + (h >> 2))));
                h = (-1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, obj._holder) + ((h << 6) + (h >> 2))));
                h = (-1640531527 + (obj.item1.GetHashCode(comp) + ((h << 6) + (h >> 2))));
                break;
            }

        case 7:
        {
                var obj = (global::Vallavan.Workspace.PackageCacheAgentMessage.WipeCleanPackage)@this;
                h = 7;
                h = (-1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit>>(comp, obj.item2) + ((h << 6) + (h >> 2))));
                h = (-1640531527 + (obj.item1.GetHashCode(comp) + ((h << 6) + (h >> 2))));
                break;
            }

        case 8:
        {
                var obj = (global::Vallavan.Workspace.PackageCacheAgentMessage.WipeClean)@this;
                h = 8;
                // Seed 8 contributes (8 << 6) + (8 >> 2) = 512 + 2 = 514 before the reply's hash.
                h = (-1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit>>(comp, obj.item) + ((h << 6) + (h >> 2))));
                break;
            }

        default:
        {
                var obj = (global::Vallavan.Workspace.PackageCacheAgentMessage.TryGetPackage)@this;
                // Tag 0 reaches this default branch, so TryGetPackage seeds with 0; any tag not
                // matched above is also cast to TryGetPackage here.
                h = 0;
                h = (-1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.IPackageCacheModuleAgent>>>(comp, obj.item2) + ((h << 6) + (h >> 2))));
                h = (-1640531527 + (obj.item1.GetHashCode(comp) + ((h << 6) + (h >> 2))));
                break;
            }

        }
        return h;
    }

    internal static bool MessagesEqualWithComparer(global::Vallavan.Workspace.PackageCacheAgentMessage @this, global::Vallavan.Workspace.PackageCacheAgentMessage obj, System.Collections.IEqualityComparer comp, Microsoft.FSharp.Core.Unit unitVar) {
        switch (@this.Tag) {
        case 1:
        {
                var _unboxed = (global::Vallavan.Workspace.PackageCacheAgentMessage.Start)@this;
                var _unboxed_other = (global::Vallavan.Workspace.PackageCacheAgentMessage.Start)obj;
                // Single-field cases compare only their reply value, so two Start messages are
                // equal exactly when comp says their replies are.
                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit>>(comp, _unboxed.item, _unboxed_other.item);
            }

        case 2:
        {
                var _unboxed = (global::Vallavan.Workspace.PackageCacheAgentMessage.Stop)@this;
                var _unboxed_other = (global::Vallavan.Workspace.PackageCacheAgentMessage.Stop)obj;
                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit>>(comp, _unboxed.item, _unboxed_other.item);
            }

        case 3:
        {
                var _unboxed = (global::Vallavan.Workspace.PackageCacheAgentMessage.Rescan)@this;
                var _unboxed_other = (global::Vallavan.Workspace.PackageCacheAgentMessage.Rescan)obj;
                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit>>(comp, _unboxed.item, _unboxed_other.item);
            }

        case 4:
        {
                var _unboxed = (global::Vallavan.Workspace.PackageCacheAgentMessage.GetOrAdd)@this;
                var _unboxed_other = (global::Vallavan.Workspace.PackageCacheAgentMessage.GetOrAdd)obj;
                // The && chain checks item1 through item4 in order and stops at the first unequal
                // field.
                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Vallavan.FileSystem.IFileAccessor>(comp, _unboxed.item1, _unboxed_other.item1) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.Module>>(comp, _unboxed.item2, _unboxed_other.item2) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.PackageSignature>>(comp, _unboxed.item3, _unboxed_other.item3) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Vallavan.Basis.Agent.Reply<global::Vallavan.Workspace.IPackageCacheModuleAgent>>(comp, _unboxed.item4, _unboxed_other.item4);
            }

        case 5:
        {
                var _unboxed = (global::Vallavan.Workspace.PackageCacheAgentMessage.AcquirePackage)@this;
                var _unboxed_other = (global::Vallavan.Workspace.PackageCacheAgentMessage.AcquirePackage)obj;
                // item1 uses its own Equals(other, comp) overload, and the holder options must
                // also match, so two AcquirePackage messages with equal item1 but different
                // holders compare unequal.
                return _unboxed.item1.Equals(_unboxed_other.item1, comp) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, _unboxed._holder, _unboxed_other._holder) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.IPackageCachePackageHandle>>>(comp, _unboxed.item3, _unboxed_other.item3);
            }

        case 6:
        {
                var _unboxed = (global::Vallavan.Workspace.PackageCacheAgentMessage.ReleasePackage)@this;
                var _unboxed_other = (global::Vallavan.Workspace.PackageCacheAgentMessage.ReleasePackage)obj;
                // ReleasePackage compares the same three fields as AcquirePackage; only the
                // reply's type differs.
                return _unboxed.item1.Equals(_unboxed_other.item1, comp) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, _unboxed._holder, _unboxed_other._holder) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit>>(comp, _unboxed.item3, _unboxed_other.item3);
            }

        case 7:
        {
                var _unboxed = (global::Vallavan.Workspace.PackageCacheAgentMessage.WipeCleanPackage)@this;
                var _unboxed_other = (global::Vallavan.Workspace.PackageCacheAgentMessage.WipeCleanPackage)obj;
                // WipeCleanPackage has no holder field, so only item1 and the reply take part.
                return _unboxed.item1.Equals(_unboxed_other.item1, comp) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit>>(comp, _unboxed.item2, _unboxed_other.item2);
            }

        case 8:
        {
                var _unboxed = (global::Vallavan.Workspace.PackageCacheAgentMessage.WipeClean)@this;
                var _unboxed_other = (global::Vallavan.Workspace.PackageCacheAgentMessage.WipeClean)obj;
                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit>>(comp, _unboxed.item, _unboxed_other.item);
            }

        default:
        {
                var _unboxed = (global::Vallavan.Workspace.PackageCacheAgentMessage.TryGetPackage)@this;
                var _unboxed_other = (global::Vallavan.Workspace.PackageCacheAgentMessage.TryGetPackage)obj;
                return _unboxed.item1.Equals(_unboxed_other.item1, comp) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.IPackageCacheModuleAgent>>>(comp, _unboxed.item2, _unboxed_other.item2);
            }

        }
    }

    /// <summary>
    /// Returns the shared Instance of DelayedAsyncIgnoringInput&lt;T&gt; instead of allocating a
    /// new function object on each call.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMappingAttribute((Microsoft.FSharp.Core.SourceConstructFlags)9)]
    internal static Microsoft.FSharp.Core.FSharpFunc<T, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> GetDiscardAsyncHandler<T>() {
        return global::PackageCacheAsync.PackageCacheAgentClosures.DelayedAsyncIgnoringInput<T>.Instance;
    }

    /// <summary>
    /// Given the main result tupledArg0 and the compensation result tupledArg1, invokes exactly one
    /// callback: f for a value, g for an exception, tupledArg2 for a cancellation. A failed or
    /// cancelled compensation overrides a successful or cancelled main result, and a main error
    /// paired with a compensation error is reported as one AggregateException holding both.
    /// </summary>
    internal static void ReportCombinedOutcome<T, TError, TCancel, TCompensationError, TCompensationCancel>(Microsoft.FSharp.Core.FSharpChoice<T, TError, TCancel> tupledArg0, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel> tupledArg1, Microsoft.FSharp.Core.FSharpFunc<T, Microsoft.FSharp.Core.Unit> f, Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> g, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> tupledArg2) where TError : global::System.Exception where TCompensationError : global::System.Exception where TCompensationCancel : global::System.Exception  {
        var _discard_1 = tupledArg0;
        if (_discard_1 is Microsoft.FSharp.Core.FSharpChoice<T, TError, TCancel>.Choice2Of3) {
            // disg_exn is the main computation's exception; what reaches g depends on how the
            // compensation ended.
            var disg_exn = ((Microsoft.FSharp.Core.FSharpChoice<T, TError, TCancel>.Choice2Of3)tupledArg0).Item;
            var _discard_2 = tupledArg1;
            if (_discard_2 is Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice2Of3) {
                var compEx = ((Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice2Of3)tupledArg1).Item;
                // Both failed: the main exception comes first inside the AggregateException,
                // followed by the compensation's.
                g.Invoke(new global::System.AggregateException(disg_exn, compEx));
            }
            else if (_discard_2 is Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice3Of3) {
                var _unbox = ((Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice3Of3)tupledArg1).Item;
                // A cancelled compensation is reported to g as an exception wrapping the
                // cancellation, whatever the main result, and never through tupledArg2.
                g.Invoke(new global::System.Exception("Unexpected cancellation.", _unbox));
            }
            else {
                // The compensation succeeded, so the original exception is passed on as it is.
                g.Invoke(disg_exn);
            }
        }
        else if (_discard_1 is Microsoft.FSharp.Core.FSharpChoice<T, TError, TCancel>.Choice3Of3) {
            var disg_can = ((Microsoft.FSharp.Core.FSharpChoice<T, TError, TCancel>.Choice3Of3)tupledArg0).Item;
            var _discard_3 = tupledArg1;
            if (_discard_3 is Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice2Of3) {
                var compEx = ((Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice2Of3)tupledArg1).Item;
                // The compensation failure replaces the main cancellation here: g receives compEx,
                // tupledArg2 is not called and disg_can is dropped.
                g.Invoke(compEx);
            }
            else if (_discard_3 is Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice3Of3) {
                var _unbox = ((Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice3Of3)tupledArg1).Item;
                g.Invoke(new global::System.Exception("Unexpected cancellation.", _unbox));
            }
            else {
                // A main cancellation reaches the cancellation callback only when the compensation
                // completed normally.
                tupledArg2.Invoke(disg_can);
            }
        }
        else {
            // Choice1Of3 is the only remaining case of a three-way choice, so this cast matches.
            var val = ((Microsoft.FSharp.Core.FSharpChoice<T, TError, TCancel>.Choice1Of3)tupledArg0).Item;
            var _discard_4 = tupledArg1;
            if (_discard_4 is Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice2Of3)
            {
                var compEx = ((Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice2Of3)tupledArg1).Item;
                // A successful main value is discarded when the compensation fails; f is not
                // called.
                g.Invoke(compEx);
            }
            else if (_discard_4 is Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice3Of3)
            {
                var _unbox = ((Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, TCompensationError, TCompensationCancel>.Choice3Of3)tupledArg1).Item;
                g.Invoke(new global::System.Exception("Unexpected cancellation.", _unbox));
            }
            else
            {
                // f runs only when both the main result and the compensation succeeded.
                f.Invoke(val);
            }
        }
    }

    /// <summary>
    /// Starts the compensation async with three continuations, each built from compResult and all
    /// three callbacks, so every handler holds the main result along with the compensation outcome
    /// it receives. The final null is the F# None for the optional cancellation token, so no
    /// explicit token is passed.
    /// </summary>
    internal static void StartWithCompensation<T, TError, TCancel>(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, Microsoft.FSharp.Core.FSharpChoice<T, TError, TCancel> compResult, Microsoft.FSharp.Core.FSharpFunc<T, Microsoft.FSharp.Core.Unit> tupledArg0, Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> tupledArg1, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> tupledArg2) where TError : global::System.Exception  {
        Microsoft.FSharp.Control.FSharpAsync.StartWithContinuations<Microsoft.FSharp.Core.Unit>(
            compensation,
            new global::PackageCacheAsync.PackageCacheAgentClosures.ChoiceResultHandler<T, TError, TCancel>(compResult, tupledArg0, tupledArg1, tupledArg2),
            new global::PackageCacheAsync.PackageCacheAgentClosures.ChoiceExceptionHandler<T, TError, TCancel>(compResult, tupledArg0, tupledArg1, tupledArg2),
            new global::PackageCacheAsync.PackageCacheAgentClosures.ChoiceCancellationHandler<T, TError, TCancel>(compResult, tupledArg0, tupledArg1, tupledArg2),
            null);
    }

    /// <summary>
    /// Returns a function that takes the success, exception and cancellation callbacks as one
    /// tuple; computation, compensation and ct are captured in a StartWithContinuationsRunner.
    /// </summary>
    internal static Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, Microsoft.FSharp.Core.Unit>>, Microsoft.FSharp.Core.Unit> CreateCompensatedComputation(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, System.Threading.CancellationToken ct) {
        return new global::PackageCacheAsync.PackageCacheAgentClosures.StartWithContinuationsRunner(computation, compensation, ct);
    }

    /// <summary>
    /// Removes the first element equal to holder under ordinal comparison and keeps the rest in
    /// order. The loop stands in for tail recursion: acc collects skipped elements in reverse, so
    /// it should start empty, and any elements already in it end up reversed at the front. For
    /// holder "b", acc [] and remaining ["a"; "b"; "c"; "b"], "a" moves to acc, then "b" matches
    /// and the result is ["a"] @ ["c"; "b"] = ["a"; "c"; "b"].
    /// </summary>
    internal static Microsoft.FSharp.Collections.FSharpList<string> RemoveFirstMatch(string holder, Microsoft.FSharp.Collections.FSharpList<string> acc, Microsoft.FSharp.Collections.FSharpList<string> remaining) {
        while (true) {
            // An empty F# list has a null TailOrNull, which marks the end of the walk.
            if (remaining.TailOrNull != null)
            {
                var _discard_1 = remaining;
                if (string.Equals(_discard_1.HeadOrDefault, holder, StringComparison.Ordinal)) {
                    var tl = _discard_1.TailOrNull;
                    // Only the first match is removed: the tail after it, including any later
                    // copies of holder, is appended without being checked.
                    return Microsoft.FSharp.Core.Operators.op_Append(Microsoft.FSharp.Collections.ListModule.Reverse<string>(acc), tl);
                }
                else {
                    var tl = _discard_1.TailOrNull;
                    var remainingToHoldAndInclusive = _discard_1.HeadOrDefault;
                    var remaining_1 = tl;
                    var acc_1 = Microsoft.FSharp.Collections.FSharpList<string>.Cons(remainingToHoldAndInclusive, acc);
                    remaining = remaining_1;
                    acc = acc_1;
                    continue;
                }
            }
            else {
                // No match was found, so reversing acc restores the original order; an empty input
                // gives an empty result.
                return Microsoft.FSharp.Collections.ListModule.Reverse<string>(acc);
            }
        }
    }

    /// <summary>
    /// Deletes the commit file first and then path as a directory, both with
    /// PathRecursionDepth.Bottom, through the agent's options.fileAccessor. If the first Delete
    /// throws, the directory delete is not attempted.
    /// </summary>
    internal static void DeleteCommitArtifacts(global::Vallavan.Workspace.PackageCacheAgent @this, global::Vallavan.FileSystem.FilePath path, global::Vallavan.FileSystem.FileName commitFileName, Microsoft.FSharp.Core.Unit unitVar0) {
        var agent = @this;
        agent.options.fileAccessor.Delete(commitFileName, global::Vallavan.FileSystem.PathRecursionDepth.Bottom);
        agent.options.fileAccessor.Delete(global::Vallavan.FileSystem.FileName.NewDirectory(path), global::Vallavan.FileSystem.PathRecursionDepth.Bottom);
    }

    /// <summary>
    /// Builds an async whose body is a CleanAttemptStep closure carrying the path, commit file
    /// name, current attempt and maxAttempts. Because of Delay, nothing touches the file system
    /// until the returned async is started, and each start runs the step again.
    /// </summary>
    internal static Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> DeleteCommitWithRetry(global::Vallavan.Workspace.PackageCacheAgent @this, global::Vallavan.FileSystem.FilePath path, global::Vallavan.FileSystem.FileName commitFileName, int attempt, int maxAttempts) {
        var agent = @this;
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(
            new global::PackageCacheAsync.PackageCacheAgentClosures.CleanAttemptStep(@this, path, commitFileName, attempt, maxAttempts, agent)
        );
    }

    internal static bool MessagesEqual(global::Vallavan.Workspace.PackageCacheAgentMessage @this, global::Vallavan.Workspace.PackageCacheAgentMessage obj, Microsoft.FSharp.Core.Unit unitVar) {
        switch (@this.Tag) {
        case 1:
        {
                var _unboxed = (global::Vallavan.Workspace.PackageCacheAgentMessage.Start)@this;
                var _unboxed_other = (global::Vallavan.Workspace.PackageCacheAgentMessage.Start)obj;
                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit>>(_unboxed.item, _unboxed_other.item);
            }

        case 2:
        {
                var _unboxed = (global::Vallavan.Workspace.PackageCacheAgentMessage.Stop)@this;
                var _unboxed_other = (global::Vallavan.Workspace.PackageCacheAgentMessage.Stop)obj;
                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit>>(_unboxed.item, _unboxed_other.item);
            }

        case 3:
        {
                var _unboxed = (global::Vallavan.Workspace.PackageCacheAgentMessage.Rescan)@this;
                var _unboxed_other = (global::Vallavan.Workspace.PackageCacheAgentMessage.Rescan)obj;
                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit>>(_unboxed.item, _unboxed_other.item);
            }

        case 4:
        {
                var _unboxed = (global::Vallavan.Workspace.PackageCacheAgentMessage.GetOrAdd)@this;
                var _unboxed_other = (global::Vallavan.Workspace.PackageCacheAgentMessage.GetOrAdd)obj;
                // The field order matches the comparer version, so both methods stop at the same
                // first differing field.
                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Vallavan.FileSystem.IFileAccessor>(_unboxed.item1, _unboxed_other.item1) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.Module>>(_unboxed.item2, _unboxed_other.item2) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.PackageSignature>>(_unboxed.item3, _unboxed_other.item3) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Vallavan.Basis.Agent.Reply<global::Vallavan.Workspace.IPackageCacheModuleAgent>>(_unboxed.item4, _unboxed_other.item4);
            }

        case 5:
        {
                var _unboxed = (global::Vallavan.Workspace.PackageCacheAgentMessage.AcquirePackage)@this;
                var _unboxed_other = (global::Vallavan.Workspace.PackageCacheAgentMessage.AcquirePackage)obj;
                // The holder is compared after item1 and before the reply, as in the comparer
                // version.
                return _unboxed.item1.Equals(_unboxed_other.item1) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(_unboxed._holder, _unboxed_other._holder) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.IPackageCachePackageHandle>>>(_unboxed.item3, _unboxed_other.item3);
            }

        case 6:
        {
                var _unboxed = (global::Vallavan.Workspace.PackageCacheAgentMessage.ReleasePackage)@this;
                var _unboxed_other = (global::Vallavan.Workspace.PackageCacheAgentMessage.ReleasePackage)obj;
                return _unboxed.item1.Equals(_unboxed_other.item1) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(_unboxed._holder, _unboxed_other._holder) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit>>(_unboxed.item3, _unboxed_other.item3);
            }

        case 7:
        {
                var _unboxed = (global::Vallavan.Workspace.PackageCacheAgentMessage.WipeCleanPackage)@this;
                var _unboxed_other = (global::Vallavan.Workspace.PackageCacheAgentMessage.WipeCleanPackage)obj;
                return _unboxed.item1.Equals(_unboxed_other.item1) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit>>(_unboxed.item2, _unboxed_other.item2);
            }

        case 8:
        {
                var _unboxed = (global::Vallavan.Workspace.PackageCacheAgentMessage.WipeClean)@this;
                var _unboxed_other = (global::Vallavan.Workspace.PackageCacheAgentMessage.WipeClean)obj;
                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit>>(_unboxed.item, _unboxed_other.item);
            }

        default:
        {
                var _unboxed = (global::Vallavan.Workspace.PackageCacheAgentMessage.TryGetPackage)@this;
                var _unboxed_other = (global::Vallavan.Workspace.PackageCacheAgentMessage.TryGetPackage)obj;
                // TryGetPackage, reached for tag 0 or any tag not listed above, compares item1 and
                // then its reply.
                return _unboxed.item1.Equals(_unboxed_other.item1) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.IPackageCacheModuleAgent>>>(_unboxed.item2, _unboxed_other.item2);
            }

        }
    }
}

}
