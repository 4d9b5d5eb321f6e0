/*
 * Turns the outcome of module version resolution into sentences a user can read. Four record and
 * union types carry the facts. Rejection says why one candidate version was turned down. Step is
 * one requirement in a chain. Failure holds a module whose requirements broke, with the breaking
 * constraint, its path and the competing constraints. Link is one named node of a chain. The text
 * functions (pathText, rejectionText, failureText, linksText, competingText, adviceText) read
 * those values and call requirementText for each constraint, using describer closures through
 * ListModule.Map and joining with arrows. The helpers over the ModuleRef-keyed module map
 * (TryGetResolvedModule, PathFor, ConstraintWithPath, WorkspaceModuleFilter) and
 * ConstraintComparer take the map as an argument or capture it, so nothing here holds state
 * between calls.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.LanguagePrimitives;

namespace Vallavan.Workspace;

/// <summary>
/// Turns the constraints behind a module resolution into reasons you can show someone: which module required
/// which constraint on which, why a candidate version was rejected, and what the author can do about it.
/// </summary>
[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class ResolutionExplanation
{
    /// <summary>
    /// The constraints collected about one module.
    /// </summary>
    internal static FSharpList<TraceableVersionConstraint> constraintsOf(RequiredModuleStatus status)
    {
        // The constraints sit in the item of the status's constraints wrapper. They are copied
        // into a new F# list in whatever order that collection enumerates, so the order in the
        // list comes from the collection, not from this method.
        var set = status.constraints.item;
        return SeqModule.ToList(set);
    }

    /// <summary>
    /// What a constraint says the required module is called — or the fallback when it has no name.
    /// </summary>
    internal static string requiredName(TraceableVersionConstraint c, string fallback)
    {
        string r;
        // Application constraints have no module record and get a fixed name. Intrinsic takes the
        // name from its second item's module. Any other value is cast to Dependency and named from
        // its third item's dependency name, so a case outside these three makes the cast throw
        // InvalidCastException.
        if (c is TraceableVersionConstraint.Application)
        {
            r = "Application";
        }
        else if (c is TraceableVersionConstraint.Intrinsic)
        {
            var m = (TraceableVersionConstraint.Intrinsic)c;
            r = m.Item2.moduleName;
        }
        else
        {
            var m = (TraceableVersionConstraint.Dependency)c;
            r = m.Item3.dependencyName;
        }

        string name = r;
        // A null or empty name from an Intrinsic or Dependency constraint gives way to the
        // fallback. For example, a Dependency whose dependencyName is "" called with fallback
        // "Base" returns "Base". The Application text is never empty, so it is always returned
        // unchanged.
        if (string.IsNullOrEmpty(name))
        {
            return fallback;
        }
        else
        {
            return name;
        }
    }

    /// <summary>The first requirer, then each required module with its requirement — one arrow a step.</summary>
    public static string pathText(FSharpList<ResolutionExplanation.Step> steps)
    {
        // In an F# list only the empty node has a null TailOrNull, so this branch means there are
        // no steps. An empty path renders as an empty string rather than as a lone requirer name.
        if (steps.TailOrNull == null)
        {
            return string.Empty;
        }
        else
        {
            var h = steps.HeadOrDefault;
            // Only the first step's requirer name starts the text; each step then adds its
            // required module and requirement through StepDescriber. For steps (A requires B with
            // c1) and (B requires C with c2) the result is "A → B <c1 text> → C <c2 text>".
            // Requirers of later steps are never printed, so the text reads as a chain only when
            // each requirer is the previous step's required module.
            var xs = FSharpList<string>.Cons(h.requirerModule.moduleName, ListModule.Map<ResolutionExplanation.Step, string>(StepDescriber.Instance, steps));
            return Microsoft.FSharp.Core.StringModule.Concat(" → ", xs);
        }
    }

    /// <summary>What one candidate rejection means, as a sentence.</summary>
    public static string rejectionText(ResolutionExplanation.Rejection rejection)
    {
        var __target0 = rejection;
        // The two factory methods build only VersionNotAccepted and DependencyNotMet, so any value
        // that is not VersionNotAccepted is cast straight to DependencyNotMet.
        if (__target0.IsVersionNotAccepted)
        {
            var t = (ResolutionExplanation.Rejection.VersionNotAccepted)__target0;
            var accepted = t._accepted;
            var candidate = t._candidate;
            // For a candidate named Base whose versionText is "2.0" this yields "Base 2.0 is
            // found, but the modules that require it accept " followed by the requirement text of
            // the accepted constraint and a full stop.
            return candidate.moduleName + " " + candidate.versionText
                + " is found, but the modules that require it accept " + requirementText(accepted) + ".";
        }
        else
        {
            var t = (ResolutionExplanation.Rejection.DependencyNotMet)__target0;
            var resolved = t._resolved;
            var requirement = t._requirement;
            var dependency = t._dependency;
            var candidate = t._candidate;
            // The dependency is only a name, while resolved is the full resolved module, whose
            // definition supplies the version text. For example: "App 1.0 requires Base
            // <requirement text>; the workspace has 3.0."
            return candidate.moduleName + " " + candidate.versionText + " requires " + dependency
                + " " + requirementText(requirement) + "; the workspace has " + resolved.moduleDefinition.versionText + ".";
        }
    }

    /// <summary>The failure as a sentence — which module's requirement broke, and on what.</summary>
    public static string failureText(ResolutionExplanation.Failure failure)
    {
        // The breaking constraint's source module and requirement text are computed once and used
        // in both sentences below.
        string module = failure.Breaking.SourceModule.moduleName;
        string requirement = requirementText(failure.Breaking.Constraint);
        var __target0 = failure.Resolution;
        // A null option is F#'s None, meaning nothing was resolved for the failed module. The
        // sentence then blames the other requirements on it rather than a version. With Some, the
        // sentence quotes the version text of the module that was resolved.
        if (__target0 == null)
        {
            return module + " requires " + failure.Module + " " + requirement + ", which no other requirement on " + failure.Module + " allows.";
        }
        else
        {
            var resolution = __target0.Value;
            return module + " requires " + failure.Module + " " + requirement + ", but the workspace has " + failure.Module + " " + resolution.moduleDefinition.versionText + ".";
        }
    }

    /// <summary>A chain of links, one arrow a link.</summary>
    public static string linksText(FSharpList<ResolutionExplanation.Link> links)
    {
        // An empty list of links gives an empty string; otherwise each link is rendered by
        // LinkDescriber and the texts are joined with " → " between neighbours.
        var texts = ListModule.Map<ResolutionExplanation.Link, string>(LinkDescriber.Instance, links);
        return Microsoft.FSharp.Core.StringModule.Concat(" → ", texts);
    }

    /// <summary>What one competing constraint on the failed module says.</summary>
    public static string competingText(ResolutionExplanation.Failure failure, TraceableVersionConstraint c)
    {
        // An intrinsic constraint stands for a workspace module itself and is stated as that
        // module's name and version, with no requirement text. Every other constraint is stated as
        // its source module requiring the failed module, using the failed module's name from the
        // Failure rather than from the constraint.
        if (c is TraceableVersionConstraint.Intrinsic)
        {
            var m = ((TraceableVersionConstraint.Intrinsic)c).Item2;
            return m.moduleName + " " + m.versionText + " is a module of the workspace.";
        }
        else
        {
            return c.SourceModule.moduleName + " requires " + failure.Module + " " + requirementText(c.Constraint) + ".";
        }
    }

    /// <summary>What the author can do about it.</summary>
    public static string adviceText(ResolutionExplanation.Failure failure)
    {
        var module = failure.Breaking.SourceModule;
        // The requirer counts as a workspace module only when the breaking constraint was reached
        // in zero path steps and its module source equals ModuleSource.Workspace under F# generic
        // equality. Only then does the advice tell the author to edit that module's app.json.
        bool isWorkspace = failure.BreakingPath.TailOrNull == null
            && failure.Breaking.ModuleSource.Equals(ModuleSource.Workspace, LanguagePrimitives.GenericEqualityComparer);
        var resolution = failure.Resolution;
        // When the failed module was resolved from the workspace, each piece of advice starts with
        // raising its version. The second half depends on whether the requirer is a workspace
        // module. If it is not, the advice names the resolved version text as the one a
        // replacement package should be built against.
        if (resolution != null && resolution.Value.moduleSource.Equals(ModuleSource.Workspace, LanguagePrimitives.GenericEqualityComparer))
        {
            if (isWorkspace)
            {
                return "Raise the version of " + failure.Module + " in its app.json, or lower what " + module.moduleName + "'s app.json requires of it.";
            }
            else
            {
                return "Raise the version of " + failure.Module + " in its app.json, or use a " + module.moduleName + " package built against version " + resolution.Value.moduleDefinition.versionText + ".";
            }
        }

        // This point is reached when there is no resolution or the resolution came from a source
        // other than the workspace. A workspace requirer can lower its demand or get symbols for a
        // newer module. Any other requirer leaves only getting symbols or packages that agree.
        if (isWorkspace)
        {
            return "Lower what " + module.moduleName + "'s app.json requires of " + failure.Module + ", or download symbols for a newer " + failure.Module + ".";
        }
        else
        {
            return "Download symbols, or add " + failure.Module + " and " + module.moduleName + " packages that agree on a version to a package folder.";
        }
    }

    /// <summary>
    /// The VersionNotAccepted case starts from 0 and DependencyNotMet starts from 1, so the two
    /// cases hash apart. Each field, taken from last to first, is added to the running hash shifted
    /// left by 6 plus the running hash shifted right by 2, and then a fixed constant is added. The
    /// Unit argument is ignored.
    /// </summary>
    internal static int RejectionHashCode(IEqualityComparer comp, ResolutionExplanation.Rejection @this, Unit unitVar)
    {
        var __target0 = @this;
        if (__target0.IsVersionNotAccepted)
        {
            var tupledArg = (ResolutionExplanation.Rejection.VersionNotAccepted)__target0;
            int hash = 0;
            hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, tupledArg.accepted) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, tupledArg.candidate) + ((hash << 6) + (hash >> 2)));
            return hash;
        }
        else
        {
            var tupledArg = (ResolutionExplanation.Rejection.DependencyNotMet)__target0;
            int hash = 1;
            hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, tupledArg.resolved) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, tupledArg.requirement) + ((hash << 6) + (hash >> 2)));
            // The dependency name is hashed with string.GetHashCode, with 0 for null. This matches
            // the ordinal string.Equals that the equality methods use for that field, so equal
            // names always hash alike.
            hash = -1640531527 + ((tupledArg.dependency == null ? 0 : tupledArg.dependency.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, tupledArg.candidate) + ((hash << 6) + (hash >> 2)));
            return hash;
        }
    }

    internal static bool RejectionEquals(ResolutionExplanation.Rejection @this, ResolutionExplanation.Rejection obj, IEqualityComparer comp, Unit unitVar)
    {
        // The first check is whether each side is a DependencyNotMet, so values of different cases
        // return false before any cast. Both casts below rely on this check having passed.
        if ((((object)@this) is ResolutionExplanation.Rejection.DependencyNotMet ? 1 : 0) == (((object)obj) is ResolutionExplanation.Rejection.DependencyNotMet ? 1 : 0))
        {
            var __target0 = @this;
            if (__target0.IsVersionNotAccepted)
            {
                var tupledArg = (ResolutionExplanation.Rejection.VersionNotAccepted)__target0;
                var tupledArg_1 = (ResolutionExplanation.Rejection.VersionNotAccepted)obj;
                // Candidates are compared before the accepted constraints, and && stops at the
                // first mismatch. Every field compared here is also folded into RejectionHashCode,
                // which keeps hashing consistent with equality under the same comparer.
                return HashCompare.GenericEqualityWithComparerIntrinsic(comp, tupledArg.candidate, tupledArg_1.candidate)
                    && HashCompare.GenericEqualityWithComparerIntrinsic(comp, tupledArg.accepted, tupledArg_1.accepted);
            }
            else
            {
                var tupledArg = (ResolutionExplanation.Rejection.DependencyNotMet)__target0;
                var tupledArg_1 = (ResolutionExplanation.Rejection.DependencyNotMet)obj;
                // DependencyNotMet fields are compared in declaration order: candidate, dependency
                // name (ordinal, null equal to null), requirement, then resolved. The first
                // mismatch returns false.
                if (HashCompare.GenericEqualityWithComparerIntrinsic(comp, tupledArg.candidate, tupledArg_1.candidate))
                {
                    if (string.Equals(tupledArg.dependency, tupledArg_1.dependency))
                    {
                        if (HashCompare.GenericEqualityWithComparerIntrinsic(comp, tupledArg.requirement, tupledArg_1.requirement))
                        {
                            return HashCompare.GenericEqualityWithComparerIntrinsic(comp, tupledArg.resolved, tupledArg_1.resolved);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Walks the list in a loop rather than by recursion, so a long list does not grow the stack.
    /// It returns true at the first Intrinsic constraint, and false once the empty node is reached,
    /// including for an empty input list.
    /// </summary>
    internal static bool HasIntrinsicConstraint(FSharpList<TraceableVersionConstraint> list)
    {
        while (true)
        {
            var tail = list.TailOrNull;
            if (tail != null)
            {
                var head = list.HeadOrDefault;
                if (head is TraceableVersionConstraint.Intrinsic)
                {
                    return true;
                }
                else
                {
                    list = tail;
                    continue;
                }
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// A ModuleRef missing from the map and a status whose resolution is not the case with tag 1
    /// both give None, which is null here. Only that tagged case carries a ResolvedModule in Item,
    /// and that module is wrapped in Some.
    /// </summary>
    internal static FSharpOption<ResolvedModule> TryGetResolvedModule(Microsoft.FSharp.Collections.FSharpMap<ModuleRef, RequiredModuleStatus> modules, ModuleRef moduleRef)
    {
        var found = modules.TryFind(moduleRef);
        if (found != null)
        {
            if (found.Value.resolution.Tag == 1)
            {
                return FSharpOption<ResolvedModule>.Some(found.Value.resolution.Item);
            }
            else
            {
                return null;
            }
        }
        else
        {
            return null;
        }
    }

    /// <summary>Whether a resolution falls outside a constraint.</summary>
    internal static bool IsNotSatisfied(VersionConstraint vc, ResolvedModule resolution)
    {
        // True when the resolved version lies outside vc. The second argument to IsSatisfiedBy is
        // always false for callers of this helper, so every check here runs with that same
        // setting.
        return !vc.IsSatisfiedBy(resolution.resolvedVersion, false);
    }

    /// <summary>How a constraint's source module is reached; an intrinsic constraint has no path.</summary>
    internal static FSharpList<ResolutionExplanation.Step> PathFor(Microsoft.FSharp.Collections.FSharpMap<ModuleRef, RequiredModuleStatus> modules, TraceableVersionConstraint c)
    {
        // An intrinsic constraint has no requirer to trace back to, so its path is the empty list.
        // Other constraints are traced through path over the module map, starting from the Guid of
        // the constraint's source module.
        if (c is TraceableVersionConstraint.Intrinsic)
        {
            return FSharpList<ResolutionExplanation.Step>.Empty;
        }
        else
        {
            return path(modules, c.SourceModule.moduleGuid);
        }
    }

    /// <summary>Whether a constraint is intrinsic, and its version — the key constraints are ordered by.</summary>
    internal static Tuple<bool, Version> VersionSortKey(TraceableVersionConstraint c)
    {
        // The key pairs the intrinsic flag with the constraint's Version, so that
        // ConstraintComparer can order first by kind and then by version.
        return new Tuple<bool, Version>(c is TraceableVersionConstraint.Intrinsic, c.Constraint.Version);
    }

    /// <summary>Why one candidate version of a required module was rejected.</summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [RequireQualifiedAccess]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class Rejection : IEquatable<Rejection>, IStructuralEquatable
    {
        /// <summary>
        /// The internal constructor means cases can only be derived inside this assembly. Values
        /// are made through NewVersionNotAccepted and NewDependencyNotMet.
        /// </summary>
        [DebuggerNonUserCode]
        internal Rejection()
        {
        }

        /// <summary>
        /// Builds case 0, which holds the candidate module and the constraint it did not satisfy.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        [DebuggerNonUserCode]
        public static Rejection NewVersionNotAccepted(Module _candidate, VersionConstraint _accepted)
        {
            return new ResolutionExplanation.Rejection.VersionNotAccepted(_candidate, _accepted);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsVersionNotAccepted
        {
            [DebuggerNonUserCode]
            get
            {
                return (object)this is Rejection.VersionNotAccepted;
            }
        }

        /// <summary>
        /// Builds case 1: the candidate, the name of one of its dependencies, the candidate's
        /// requirement on it, and the module resolved for that name.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        [DebuggerNonUserCode]
        public static Rejection NewDependencyNotMet(Module _candidate, string _dependency, VersionConstraint _requirement, ResolvedModule _resolved)
        {
            return new ResolutionExplanation.Rejection.DependencyNotMet(_candidate, _dependency, _requirement, _resolved);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsDependencyNotMet
        {
            [DebuggerNonUserCode]
            get
            {
                return (object)this is Rejection.DependencyNotMet;
            }
        }

        /// <summary>
        /// Returns 1 for DependencyNotMet and 0 otherwise, matching the UnionCase indexes on the
        /// two factory methods. RejectionHashCode's starting values follow the same numbering.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                int result;
                if ((object)this is Rejection.DependencyNotMet)
                {
                    result = 1;
                }
                else
                {
                    result = 0;
                }

                return result;
            }
        }

        /// <summary>
        /// Text shown by the debugger through the DebuggerDisplay attribute. It uses F# %A
        /// structural formatting like ToString, but with its own format specifier.
        /// </summary>
        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return PrintFormatToString<FSharpFunc<ResolutionExplanation.Rejection, string>>(new PrintfFormat<FSharpFunc<ResolutionExplanation.Rejection, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            return PrintFormatToString<FSharpFunc<ResolutionExplanation.Rejection, string>>(new PrintfFormat<FSharpFunc<ResolutionExplanation.Rejection, string>, Unit, string, string, Rejection>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Delegates to RejectionHashCode with the caller's comparer. The parameterless override
        /// passes F#'s generic equality comparer, so both forms agree for the same data.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            return this != null ? RejectionHashCode(comp, this, null) : 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// A null argument is never equal to an existing Rejection. Otherwise RejectionEquals
        /// compares the case and then each field under comp.
        /// </summary>
        public bool Equals(Rejection obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                return obj != null ? RejectionEquals(this, obj, comp, null) : false;
            }
            else
            {
                return obj == null;
            }
        }

        /// <summary>
        /// Any object that is not a Rejection, including null, compares unequal.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            var tmp = obj as Rejection;
            if (tmp != null)
            {
                return Equals(tmp, comp);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Performs the same case-then-fields check as RejectionEquals, but calls each field's own
        /// Equals instead of going through a comparer.
        /// </summary>
        public bool Equals(Rejection obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int i;
                    if ((object)this is Rejection.DependencyNotMet)
                    {
                        i = 1;
                    }
                    else
                    {
                        i = 0;
                    }

                    int j;
                    if ((object)obj is Rejection.DependencyNotMet)
                    {
                        j = 1;
                    }
                    else
                    {
                        j = 0;
                    }

                    if (i == j)
                    {
                        if ((object)this is Rejection.VersionNotAccepted)
                        {
                            var tupledArg = (Rejection.VersionNotAccepted)this;
                            var tupledArg_1 = (Rejection.VersionNotAccepted)obj;
                            return tupledArg.candidate.Equals(tupledArg_1.candidate) && tupledArg.accepted.Equals(tupledArg_1.accepted);
                        }
                        else
                        {
                            // Fields are checked in declaration order, and the first mismatch ends
                            // the comparison with false.
                            var tupledArg = (Rejection.DependencyNotMet)this;
                            var tupledArg_1 = (Rejection.DependencyNotMet)obj;
                            if (tupledArg.candidate.Equals(tupledArg_1.candidate))
                            {
                                if (string.Equals(tupledArg.dependency, tupledArg_1.dependency))
                                {
                                    if (tupledArg.requirement.Equals(tupledArg_1.requirement))
                                    {
                                        return tupledArg.resolved.Equals(tupledArg_1.resolved);
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return obj == null;
            }
        }

        /// <summary>
        /// The as cast turns non-Rejection objects and null into a false result. A Rejection goes
        /// to the typed Equals.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            var tmp = obj as Rejection;
            if (tmp != null)
            {
                return Equals(tmp);
            }
            else
            {
                return false;
            }
        }

        /// <summary>The candidate, a dependency it requires, the requirement on that dependency, and what the workspace has of it.</summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(ResolutionExplanation.Rejection.DependencyNotMetDebugProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class DependencyNotMet : Rejection
        {
            /// <summary>
            /// All four fields are hidden from the debugger's view; DependencyNotMetDebugProxy
            /// shows them through properties instead.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Module _candidate;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string _dependency;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly VersionConstraint _requirement;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ResolvedModule _resolved;

            [DebuggerNonUserCode]
            internal DependencyNotMet(Module _candidate, string _dependency, VersionConstraint _requirement, ResolvedModule _resolved)
            {
                this._candidate = _candidate;
                this._dependency = _dependency;
                this._requirement = _requirement;
                this._resolved = _resolved;
            }

            /// <summary>
            /// The index pair (1, n) ties each property to union case 1 and its n-th field:
            /// candidate 0, dependency 1, requirement 2, resolved 3.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public Module candidate
            {
                [DebuggerNonUserCode]
                get
                {
                    return _candidate;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
            [DebuggerNonUserCode]
            public string dependency
            {
                [DebuggerNonUserCode]
                get
                {
                    return _dependency;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 2)]
            [DebuggerNonUserCode]
            public VersionConstraint requirement
            {
                [DebuggerNonUserCode]
                get
                {
                    return _requirement;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 3)]
            [DebuggerNonUserCode]
            public ResolvedModule resolved
            {
                [DebuggerNonUserCode]
                get
                {
                    return _resolved;
                }
            }
        }

        /// <summary>The module that was considered, and the constraint it was found to violate.</summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(ResolutionExplanation.Rejection.VersionNotAcceptedDebugProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class VersionNotAccepted : Rejection
        {
            /// <summary>
            /// Both fields are hidden from the debugger; VersionNotAcceptedDebugProxy shows them.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Module _candidate;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly VersionConstraint _accepted;

            [DebuggerNonUserCode]
            internal VersionNotAccepted(Module _candidate, VersionConstraint _accepted)
            {
                this._candidate = _candidate;
                this._accepted = _accepted;
            }

            /// <summary>
            /// The index pair (0, n) ties these properties to union case 0: candidate is field 0
            /// and accepted is field 1.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public Module candidate
            {
                [DebuggerNonUserCode]
                get
                {
                    return _candidate;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
            [DebuggerNonUserCode]
            public VersionConstraint accepted
            {
                [DebuggerNonUserCode]
                get
                {
                    return _accepted;
                }
            }
        }

        /// <summary>
        /// The debugger view for a VersionNotAccepted value. It reads the hidden fields of the
        /// wrapped case directly.
        /// </summary>
        [SpecialName]
        internal class VersionNotAcceptedDebugProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ResolutionExplanation.Rejection.VersionNotAccepted _obj;

            [DebuggerNonUserCode]
            public VersionNotAcceptedDebugProxy(Rejection.VersionNotAccepted obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public Module candidate
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj._candidate;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
            [DebuggerNonUserCode]
            public VersionConstraint accepted
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj._accepted;
                }
            }
        }

        /// <summary>
        /// The debugger view for a DependencyNotMet value, giving the same four fields in the same
        /// order as the case's public properties.
        /// </summary>
        [SpecialName]
        internal class DependencyNotMetDebugProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ResolutionExplanation.Rejection.DependencyNotMet _obj;

            [DebuggerNonUserCode]
            public DependencyNotMetDebugProxy(Rejection.DependencyNotMet obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public Module candidate
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj._candidate;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
            [DebuggerNonUserCode]
            public string dependency
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj._dependency;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 2)]
            [DebuggerNonUserCode]
            public VersionConstraint requirement
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj._requirement;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 3)]
            [DebuggerNonUserCode]
            public ResolvedModule resolved
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj._resolved;
                }
            }
        }
    }

    /// <summary>One step of a path — who required what of whom.</summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed class Step : global::System.IEquatable<Step>, global::System.Collections.IStructuralEquatable
    {
        /// <summary>
        /// The requirer is kept as a full Module, because pathText prints the first requirer's
        /// moduleName. The required side is only a name.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Module requirerModule;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string requiredModuleName;

        /// <summary>
        /// The requirement the requirer places on the required module; StepDescriber turns it into
        /// text through requirementText.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal VersionConstraint requirementConstraint;

        /// <summary>
        /// DynamicDependency tells the .NET trimmer to keep Step's public and non-public fields and
        /// properties whenever this constructor is kept.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.PublicFields, typeof(Step))]
        public Step(Module requirer, string required, VersionConstraint requirement)
        {
            this.requirerModule = requirer;
            this.requiredModuleName = required;
            this.requirementConstraint = requirement;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public Module Requirer
        {
            [DebuggerNonUserCode]
            get
            {
                return requirerModule;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Required
        {
            [DebuggerNonUserCode]
            get
            {
                return requiredModuleName;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public VersionConstraint Requirement
        {
            [DebuggerNonUserCode]
            get
            {
                return requirementConstraint;
            }
        }

        public override string ToString()
        {
            return PrintFormatToString<FSharpFunc<Step, string>>(new PrintfFormat<FSharpFunc<Step, string>, Unit, string, string, Step>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Folds the fields from last to first (requirement, required name, then requirer), using
        /// the same shift-and-add step as the Rejection hash. A null name contributes 0.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int hash = 0;
                hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, requirementConstraint) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + ((requiredModuleName == null ? 0 : requiredModuleName.GetHashCode()) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, requirerModule) + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            else
            {
                return 0;
            }
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Compares the requirer, then the required name ordinally, then the requirement. The first
        /// difference gives false, and a null argument is unequal.
        /// </summary>
        public bool Equals(Step obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var tupledArg = this;
                    var tupledArg_1 = obj;
                    if (HashCompare.GenericEqualityWithComparerIntrinsic(comp, tupledArg.Requirer, tupledArg_1.Requirer))
                    {
                        if (string.Equals(tupledArg.Required, tupledArg_1.Required))
                        {
                            return HashCompare.GenericEqualityWithComparerIntrinsic(comp, tupledArg.Requirement, tupledArg_1.Requirement);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return obj == null;
            }
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            var tmp = obj as Step;
            if (tmp != null)
            {
                return Equals(tmp, comp);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The same field order as the comparer-based Equals, but each field is checked with its
        /// own Equals method.
        /// </summary>
        public bool Equals(Step obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var tupledArg = this;
                    var tupledArg_1 = obj;
                    if (tupledArg.Requirer.Equals(tupledArg_1.Requirer))
                    {
                        if (string.Equals(tupledArg.Required, tupledArg_1.Required))
                        {
                            return tupledArg.Requirement.Equals(tupledArg_1.Requirement);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return obj == null;
            }
        }

        /// <summary>
        /// Non-Step objects and null compare unequal; a Step goes to the typed Equals.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            var tmp = obj as Step;
            if (tmp != null)
            {
                return Equals(tmp);
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>A module whose requirements could not be met: the breaking constraint, how it was reached, and the constraints competing with it.</summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed class Failure : global::System.IEquatable<Failure>, global::System.Collections.IStructuralEquatable
    {
        /// <summary>
        /// The failed module's name. The text functions print it as the module whose requirements
        /// broke.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string moduleName;

        /// <summary>
        /// None (null) when nothing was resolved for the module. failureText and adviceText choose
        /// their sentence by this value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<ResolvedModule> resolvedOption;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TraceableVersionConstraint breakingConstraint;

        /// <summary>
        /// The steps that lead to the breaking constraint's source. When PathFor builds it, it is
        /// empty for an intrinsic constraint, and adviceText requires it to be empty before
        /// treating the requirer as a workspace module.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<ResolutionExplanation.Step> breakingPathSteps;

        /// <summary>
        /// Each competing constraint paired with its own path. This is the same tuple shape that
        /// ConstraintWithPath produces.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<Tuple<TraceableVersionConstraint, FSharpList<ResolutionExplanation.Step>>> competingPaths;

        /// <summary>
        /// DynamicDependency keeps Failure's fields and properties through trimming whenever this
        /// constructor is kept.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.PublicFields, typeof(Failure))]
        public Failure(string module, FSharpOption<ResolvedModule> resolution, TraceableVersionConstraint breaking, FSharpList<ResolutionExplanation.Step> breakingPath, FSharpList<Tuple<TraceableVersionConstraint, FSharpList<ResolutionExplanation.Step>>> competing)
        {
            this.moduleName = module;
            this.resolvedOption = resolution;
            this.breakingConstraint = breaking;
            this.breakingPathSteps = breakingPath;
            this.competingPaths = competing;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Module
        {
            [DebuggerNonUserCode]
            get
            {
                return moduleName;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpOption<ResolvedModule> Resolution
        {
            [DebuggerNonUserCode]
            get
            {
                return resolvedOption;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public TraceableVersionConstraint Breaking
        {
            [DebuggerNonUserCode]
            get
            {
                return breakingConstraint;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpList<ResolutionExplanation.Step> BreakingPath
        {
            [DebuggerNonUserCode]
            get
            {
                return breakingPathSteps;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FSharpList<Tuple<TraceableVersionConstraint, FSharpList<ResolutionExplanation.Step>>> Competing
        {
            [DebuggerNonUserCode]
            get
            {
                return competingPaths;
            }
        }

        public override string ToString()
        {
            return PrintFormatToString<FSharpFunc<Failure, string>>(new PrintfFormat<FSharpFunc<Failure, string>, Unit, string, string, Failure>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Folds the fields from last to first. The two lists and the breaking constraint use their
        /// own structural GetHashCode with the same comparer, so the elements' hashes feed in.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int hash = 0;
                hash = -1640531527 + (competingPaths.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (breakingPathSteps.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (breakingConstraint.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, resolvedOption) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + ((moduleName == null ? 0 : moduleName.GetHashCode()) + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            else
            {
                return 0;
            }
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Compares name, resolution, breaking constraint, breaking path and competing list in that
        /// order. Each structural comparison uses comp, and the first mismatch gives false.
        /// </summary>
        public bool Equals(Failure obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (string.Equals(moduleName, obj.moduleName))
                    {
                        if (HashCompare.GenericEqualityWithComparerIntrinsic(comp, resolvedOption, obj.resolvedOption))
                        {
                            if (breakingConstraint.Equals(obj.breakingConstraint, comp))
                            {
                                if (breakingPathSteps.Equals((object)obj.breakingPathSteps, comp))
                                {
                                    return competingPaths.Equals((object)obj.competingPaths, comp);
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return obj == null;
            }
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            var tmp = obj as Failure;
            if (tmp != null)
            {
                return Equals(tmp, comp);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the same order of fields, but compares the option and both lists with F#'s generic
        /// equality instead of an explicit comparer.
        /// </summary>
        public bool Equals(Failure obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (string.Equals(moduleName, obj.moduleName))
                    {
                        if (HashCompare.GenericEqualityERIntrinsic(resolvedOption, obj.resolvedOption))
                        {
                            if (breakingConstraint.Equals(obj.breakingConstraint))
                            {
                                if (HashCompare.GenericEqualityERIntrinsic(breakingPathSteps, obj.breakingPathSteps))
                                {
                                    return HashCompare.GenericEqualityERIntrinsic(competingPaths, obj.competingPaths);
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return obj == null;
            }
        }

        public sealed override bool Equals(object obj)
        {
            var tmp = obj as Failure;
            if (tmp != null)
            {
                return Equals(tmp);
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// A predicate over (Guid, steps) pairs that keeps a pair when isWorkspaceModule reports its
    /// Guid as a workspace module in the captured map. The steps in the pair are not looked at.
    /// </summary>
    [Serializable]
    internal sealed class WorkspaceModuleFilter : global::Microsoft.FSharp.Core.FSharpFunc<Tuple<Guid, Microsoft.FSharp.Collections.FSharpList<ResolutionExplanation.Step>>, bool>
    {
        public Microsoft.FSharp.Collections.FSharpMap<ModuleRef, RequiredModuleStatus> modules;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal WorkspaceModuleFilter(Microsoft.FSharp.Collections.FSharpMap<ModuleRef, RequiredModuleStatus> modules) : base()
        {
            this.modules = modules;
        }

        public override bool Invoke(Tuple<Guid, Microsoft.FSharp.Collections.FSharpList<ResolutionExplanation.Step>> tupledArg)
        {
            var module = tupledArg.Item1;
            return ResolutionExplanation.isWorkspaceModule(modules, module);
        }
    }

    /// <summary>
    /// Returns the Guid half of a (Guid, steps) pair and ignores the steps.
    /// </summary>
    [Serializable]
    internal sealed class GuidSelector : global::Microsoft.FSharp.Core.FSharpFunc<Tuple<Guid, Microsoft.FSharp.Collections.FSharpList<ResolutionExplanation.Step>>, Guid>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal GuidSelector() : base()
        {
        }

        public override Guid Invoke(Tuple<Guid, Microsoft.FSharp.Collections.FSharpList<ResolutionExplanation.Step>> tupledArg)
        {
            return tupledArg.Item1;
        }

        /// <summary>
        /// The selector holds no state, so one shared instance serves every call.
        /// </summary>
        internal static readonly GuidSelector Instance = new GuidSelector();
    }

    [Serializable]
    internal sealed class StepDescriber : global::Microsoft.FSharp.Core.FSharpFunc<ResolutionExplanation.Step, string>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal StepDescriber() : base()
        {
        }

        public override string Invoke(ResolutionExplanation.Step s)
        {
            // Renders a step as the required name, a space, and the requirement text. For example,
            // a step requiring Base renders as "Base <requirement text>", and pathText joins these
            // with arrows.
            return s.requiredModuleName + " " + ResolutionExplanation.requirementText(s.requirementConstraint);
        }

        /// <summary>
        /// One shared instance, since the describer holds no state; pathText passes it to
        /// ListModule.Map.
        /// </summary>
        internal static readonly StepDescriber Instance = new StepDescriber();
    }

    /// <summary>Intrinsic constraints first, then the highest version first.</summary>
    [Serializable]
    internal sealed class ConstraintComparer : OptimizedClosures.FSharpFunc<TraceableVersionConstraint, TraceableVersionConstraint, int>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ConstraintComparer() : base()
        {
        }

        public override int Invoke(TraceableVersionConstraint a, TraceableVersionConstraint b)
        {
            // The keys are taken with b first, so the subtractions below put intrinsic constraints
            // and higher versions earlier in the order.
            var tupledArg = ResolutionExplanation.VersionSortKey(b);
            var tupledArg_1 = ResolutionExplanation.VersionSortKey(a);
            bool isIntrinsic = tupledArg.Item1;
            var bVersion = tupledArg.Item2;
            bool isIntrinsic_1 = tupledArg_1.Item1;
            var aVersion = tupledArg_1.Item2;
            // If a is intrinsic and b is not, this is 0 − 1 = −1 and a sorts first. In the reverse
            // case it is +1 and b sorts first. Two constraints of the same kind give 0 and fall
            // through to compare versions.
            int isIntrinsicOrder = (isIntrinsic ? 1 : 0) - ((isIntrinsic_1 ? 1 : 0));
            if (isIntrinsicOrder != 0)
            {
                return isIntrinsicOrder;
            }
            else
            {
                // Versions are compared b against a, which sorts them from highest to lowest. For
                // a at 2.0 and b at 1.0 the result is negative, so a comes first.
                return HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, bVersion, aVersion);
            }
        }

        /// <summary>
        /// One shared comparer instance; it holds no state.
        /// </summary>
        internal static readonly ConstraintComparer Instance = new ConstraintComparer();
    }

    /// <summary>
    /// Pairs each constraint with its path from PathFor, producing elements of the same type as
    /// Failure.Competing. It captures the module map because PathFor needs it.
    /// </summary>
    [Serializable]
    internal sealed class ConstraintWithPath : global::Microsoft.FSharp.Core.FSharpFunc<TraceableVersionConstraint, Tuple<TraceableVersionConstraint, Microsoft.FSharp.Collections.FSharpList<ResolutionExplanation.Step>>>
    {
        public Microsoft.FSharp.Collections.FSharpMap<ModuleRef, RequiredModuleStatus> modules;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ConstraintWithPath(Microsoft.FSharp.Collections.FSharpMap<ModuleRef, RequiredModuleStatus> modules) : base()
        {
            this.modules = modules;
        }

        public override Tuple<TraceableVersionConstraint, Microsoft.FSharp.Collections.FSharpList<ResolutionExplanation.Step>> Invoke(TraceableVersionConstraint c)
        {
            // Intrinsic constraints get an empty path here too, because PathFor returns the empty
            // list for them.
            return new Tuple<TraceableVersionConstraint, Microsoft.FSharp.Collections.FSharpList<ResolutionExplanation.Step>>(c, ResolutionExplanation.PathFor(modules, c));
        }
    }

    /// <summary>One link of a chain: a module name, the requirement on it, and what the workspace has of it.</summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed class Link : global::System.IEquatable<Link>, global::System.Collections.IStructuralEquatable, global::System.IComparable<Link>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string linkName;

        /// <summary>
        /// Optional requirement on the linked module. When it is None, LinkDescriber prints no
        /// requirement text.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<VersionConstraint> linkRequirement;

        /// <summary>
        /// Optional version text for what the workspace has of the module. When it is present,
        /// LinkDescriber appends it in parentheses.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> linkHas;

        /// <summary>
        /// DynamicDependency keeps Link's fields and properties through trimming whenever this
        /// constructor is kept.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.PublicFields, typeof(Link))]
        public Link(string name, FSharpOption<VersionConstraint> requirement, FSharpOption<string> has)
        {
            this.linkName = name;
            this.linkRequirement = requirement;
            this.linkHas = has;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Name
        {
            [DebuggerNonUserCode]
            get
            {
                return linkName;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpOption<VersionConstraint> Requirement
        {
            [DebuggerNonUserCode]
            get
            {
                return linkRequirement;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpOption<string> Has
        {
            [DebuggerNonUserCode]
            get
            {
                return linkHas;
            }
        }

        public override string ToString()
        {
            return PrintFormatToString<FSharpFunc<Link, string>>(new PrintfFormat<FSharpFunc<Link, string>, Unit, string, string, Link>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders first by Name ordinally, then by Requirement, then by Has, using F# generic
        /// comparison on the options, where None sorts before Some. A null other sorts below this
        /// link.
        /// </summary>
        public int CompareTo(Link obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var tupledArg = this;
                    var tupledArg_1 = obj;
                    // CompareOrdinal compares character codes, so case matters. "Base" sorts
                    // before "base" because 'B' has a lower code than 'b'.
                    int result = global::System.String.CompareOrdinal(tupledArg.Name, tupledArg_1.Name);
                    if (result < 0)
                    {
                        return result;
                    }
                    else if (result > 0)
                    {
                        return result;
                    }
                    else
                    {
                        int result_1 = HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, tupledArg.Requirement, tupledArg_1.Requirement);
                        if (result_1 < 0)
                        {
                            return result_1;
                        }
                        else if (result_1 > 0)
                        {
                            return result_1;
                        }
                        else
                        {
                            return HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, tupledArg.Has, tupledArg_1.Has);
                        }
                    }
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if (obj != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// A non-Link argument makes the cast throw InvalidCastException. A null argument passes
        /// the cast and compares as smaller than this link.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((Link)obj);
        }

        /// <summary>
        /// Follows the same order as CompareTo(Link), but the two option fields are compared with
        /// the caller's comparer instead of F#'s generic comparer.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var y = (Link)obj;
            if (this != null)
            {
                if ((Link)obj != null)
                {
                    var tupledArg = this;
                    int result = global::System.String.CompareOrdinal(tupledArg.Name, y.Name);
                    if (result < 0)
                    {
                        return result;
                    }
                    else if (result > 0)
                    {
                        return result;
                    }
                    else
                    {
                        int result_1 = HashCompare.GenericComparisonWithComparerIntrinsic(comp, tupledArg.Requirement, y.Requirement);
                        if (result_1 < 0)
                        {
                            return result_1;
                        }
                        else if (result_1 > 0)
                        {
                            return result_1;
                        }
                        else
                        {
                            return HashCompare.GenericComparisonWithComparerIntrinsic(comp, tupledArg.Has, y.Has);
                        }
                    }
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if ((Link)obj != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Folds Has, then Requirement, then Name into the hash using the same shift-and-add step
        /// as the other records. A null name contributes 0.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                var tupledArg = this;
                int hash = 0;
                hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, tupledArg.Has) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, tupledArg.Requirement) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + ((tupledArg.Name == null ? 0 : tupledArg.Name.GetHashCode()) + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            else
            {
                return 0;
            }
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Compares the name ordinally, then the requirement and the workspace version text under
        /// comp. The first mismatch gives false.
        /// </summary>
        public bool Equals(Link obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var tupledArg = this;
                    var tupledArg_1 = obj;
                    if (string.Equals(tupledArg.Name, tupledArg_1.Name))
                    {
                        if (HashCompare.GenericEqualityWithComparerIntrinsic(comp, tupledArg.Requirement, tupledArg_1.Requirement))
                        {
                            return HashCompare.GenericEqualityWithComparerIntrinsic(comp, tupledArg.Has, tupledArg_1.Has);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return obj == null;
            }
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            var tmp = obj as Link;
            if (tmp != null)
            {
                return Equals(tmp, comp);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the same field order, but compares the option fields with F#'s generic equality
        /// instead of a comparer.
        /// </summary>
        public bool Equals(Link obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var tupledArg = this;
                    var tupledArg_1 = obj;
                    if (string.Equals(tupledArg.Name, tupledArg_1.Name))
                    {
                        if (HashCompare.GenericEqualityERIntrinsic(tupledArg.Requirement, tupledArg_1.Requirement))
                        {
                            return HashCompare.GenericEqualityERIntrinsic(tupledArg.Has, tupledArg_1.Has);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return obj == null;
            }
        }

        /// <summary>
        /// Non-Link objects and null compare unequal; a Link goes to the typed Equals.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            var tmp = obj as Link;
            if (tmp != null)
            {
                return Equals(tmp);
            }
            else
            {
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class LinkDescriber : global::Microsoft.FSharp.Core.FSharpFunc<ResolutionExplanation.Link, string>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal LinkDescriber() : base()
        {
        }

        /// <summary>
        /// Builds the text as three parts: the name, an optional requirement part and an optional
        /// workspace-version part. The optional parts are empty strings when their option is None.
        /// </summary>
        public override string Invoke(ResolutionExplanation.Link link)
        {
            string name = link.Name;
            string text = name;
            var matchValue = link.Requirement;
            FSharpOption<string> requirementText_1;
            // A null option is None. Without a requirement the middle part is empty; with one, it
            // is a space followed by the requirement text.
            if (matchValue == null)
            {
                requirementText_1 = null;
            }
            else
            {
                var r = matchValue.Value;
                requirementText_1 = FSharpOption<string>.Some(" " + ResolutionExplanation.requirementText(r));
            }

            FSharpOption<string> tuple = requirementText_1;
            string text_1;
            if (tuple == null)
            {
                text_1 = "";
            }
            else
            {
                text_1 = tuple.Value;
            }

            string text_2 = text_1;
            string text_3 = text;
            string item = text_3;
            string item_1 = text_2;
            var matchValue_1 = link.Has;
            FSharpOption<string> hasNote;
            // Without a workspace version there is no note. With "3.0", the note is " (the
            // workspace has 3.0)".
            if (matchValue_1 == null)
            {
                hasNote = null;
            }
            else
            {
                var has = matchValue_1.Value;
                hasNote = FSharpOption<string>.Some(" (the workspace has " + has + ")");
            }

            FSharpOption<string> tuple_1 = hasNote;
            string text_4;
            if (tuple_1 == null)
            {
                text_4 = "";
            }
            else
            {
                text_4 = tuple_1.Value;
            }

            string text_5 = text_4;
            // For example, Link("Base", Some r, Some "3.0") renders as "Base <r text> (the
            // workspace has 3.0)", and Link("Base", None, None) renders as just "Base".
            return item + item_1 + text_5;
        }

        /// <summary>
        /// One shared describer, since it holds no state; linksText maps each link through it.
        /// </summary>
        internal static readonly LinkDescriber Instance = new LinkDescriber();
    }
}
