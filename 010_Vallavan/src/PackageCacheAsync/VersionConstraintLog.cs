/*
 * Turns version constraints, module details and resolution results into log output through small
 * Unit-to-Unit actions that each hold an ILogWriter and the values to print. An outer action such
 * as ModuleSourceLogAction writes the path, source and module summary, then passes an inner action
 * to Typex_ILogWriter.Indented to write the constraint. ResolveResultLogAction chooses what to
 * write from the success or conflict case that Resolve returns. Alongside these are stateless
 * predicates and a descending-version comparer over TraceableVersionConstraint, a lazy sequence
 * that maps constraints through ConstraintVersions.TryLatest, and a static constructor that sets
 * up the shared equality comparers.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Threading;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using App.PackageCacheMessages;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Workspace;

namespace PackageCacheAsync
{
    /// <summary>
    /// Static container for every log action, filter, comparer and sequence used when reporting on
    /// version constraints; its static constructor also sets up the shared equality comparer
    /// instances.
    /// </summary>
    internal static class VersionConstraintLog
    {
        /// <summary>
        /// Deferred writer for a single constraint; ModuleDependencyLogAction hands it to Indented
        /// after the dependency report has been written.
        /// </summary>
        [Serializable]
        internal sealed class WriteDependencyConstraintAction : FSharpFunc<Unit, Unit>
        {
            public ILogWriter writer;

            public VersionConstraint Constraint;

            [DebuggerNonUserCode]
            internal WriteDependencyConstraintAction(ILogWriter writer, VersionConstraint vc)
            {
                this.writer = writer;
                this.Constraint = vc;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                // All formatting is left to the constraint itself; like every action here, it
                // returns null as its Unit value.
                Constraint.Write(writer);
                return null;
            }
        }

        /// <summary>
        /// Predicate that keeps only constraints whose source module Typex_Module.IsApplication
        /// accepts; it has no state, so the one shared Instance is enough.
        /// </summary>
        [Serializable]
        internal sealed class SourceModuleFilter : FSharpFunc<TraceableVersionConstraint, bool>
        {
            [DebuggerNonUserCode]
            internal SourceModuleFilter()
            {
            }

            public override bool Invoke(TraceableVersionConstraint x)
            {
                return Typex_Module.IsApplication(x.SourceModule);
            }

            internal static readonly SourceModuleFilter Instance = new SourceModuleFilter();
        }

        /// <summary>
        /// Lazy sequence that walks items and yields, for each element, the value
        /// ConstraintVersions.TryLatest returns, skipping elements where it returns none. The work
        /// is done on each step of iteration, not when the object is built.
        /// </summary>
        [Serializable]
        internal sealed class TraceableConstraintSequence : GeneratedSequenceBase<TraceableVersionConstraint>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<TraceableVersionConstraint> items;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<TraceableVersionConstraint> @enum;

            /// <summary>
            /// Iteration state: 0 not started, 1 enumerator just opened, 2 paused after yielding an
            /// item, 3 finished. Close and CheckClose read it to decide whether an enumerator is
            /// still open.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Position;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public TraceableVersionConstraint current;

            public TraceableConstraintSequence(IEnumerable<TraceableVersionConstraint> items, IEnumerator<TraceableVersionConstraint> @enum, int pc, TraceableVersionConstraint current)
            {
                this.items = items;
                this.@enum = @enum;
                this.Position = pc;
                this.current = current;
            }

            /// <summary>
            /// Returns 1 after storing a new item in current and 0 once the source is exhausted;
            /// next is never assigned. Example: for items [a, b] where TryLatest(a) is none and
            /// TryLatest(b) is some c, the first call skips a, yields c and stores state 2; the
            /// second call finds no more elements, disposes the enumerator and returns 0.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<TraceableVersionConstraint> next)
            {
                // The state is copied before it changes, so the branches below are decided by the
                // state at entry.
                int position = Position;
                if (position != 3)
                {
                    if (position == 0)
                    {
                        @enum = items.GetEnumerator();
                        Position = 1;
                    }
                    if (position != 1)
                    {
                        // Resuming from state 2 continues with the same enumerator, picking up
                        // after the element that was last yielded.
                        while (@enum.MoveNext())
                        {
                            TraceableVersionConstraint current = @enum.Current;
                            FSharpValueOption<TraceableVersionConstraint> fSharpValueOption = ConstraintVersions.TryLatest(current);
                            if (fSharpValueOption.IsSome)
                            {
                                Position = 2;
                                this.current = fSharpValueOption.Item;
                                return 1;
                            }
                        }
                    }
                    // Reached once the source runs out: the enumerator is disposed and cleared so
                    // a later Close will not dispose it again, and state 3 makes every further
                    // call return 0 at once.
                    Position = 3;
                    LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                    @enum = null;
                    Position = 3;
                }
                // Clearing current releases the last item, so LastGenerated returns null after the
                // end.
                current = null;
                return 0;
            }

            /// <summary>
            /// Stops iteration early. In state 0 nothing was opened, so only the state changes; in
            /// states 1 and 2 the open enumerator is disposed. Any exception raised by disposal is
            /// held and rethrown after the switch.
            /// </summary>
            public override void Close()
            {
                Exception ex = null;
                try
                {
                    switch (Position)
                    {
                    case 3:
                        break;
                    case 0:
                        Position = 3;
                        current = null;
                        break;
                    default:
                        Position = 3;
                        LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                        Position = 3;
                        current = null;
                        break;
                    }
                }
                catch (Exception ex2)
                {
                    ex = ex2;
                }
                if (ex != null)
                {
                    throw ex;
                }
            }

            /// <summary>
            /// True only in states 1 and 2, when an enumerator may be open and Close has something
            /// to release.
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    switch (Position)
                    {
                    case 0:
                    case 3:
                        return false;
                    default:
                        return true;
                    }
                }
            }

            public override TraceableVersionConstraint LastGenerated
            {
                [DebuggerNonUserCode]
                get
                {
                    return current;
                }
            }

            /// <summary>
            /// Each new enumeration starts at state 0 over the same items with no enumerator, so
            /// enumerating twice reads the source again and calls TryLatest again.
            /// </summary>
            [DebuggerNonUserCode]
            public override IEnumerator<TraceableVersionConstraint> GetFreshEnumerator()
            {
                return new TraceableConstraintSequence(items, null, 0, null);
            }
        }

        /// <summary>
        /// Two-argument comparer that orders constraints from highest to lowest version by
        /// comparing b against a. Example: with a at version 1 and b at version 2, it compares 2
        /// with 1, gets a positive result, and so places a after b.
        /// </summary>
        [Serializable]
        internal sealed class VersionDescendingComparer : OptimizedClosures.FSharpFunc<TraceableVersionConstraint, TraceableVersionConstraint, int>
        {
            [DebuggerNonUserCode]
            internal VersionDescendingComparer()
            {
            }

            public override int Invoke(TraceableVersionConstraint a, TraceableVersionConstraint b)
            {
                return LanguagePrimitives.HashCompare.GenericComparisonIntrinsic(ConstraintVersions.VersionOf(b), ConstraintVersions.VersionOf(a));
            }

            internal static readonly VersionDescendingComparer Instance = new VersionDescendingComparer();
        }

        /// <summary>
        /// Writes a module block for a constraint: path name and source, module summary, an empty
        /// line, then the constraint passed to Indented through ApplicationConstraintAction.
        /// </summary>
        [Serializable]
        internal sealed class ModuleSourceLogAction : FSharpFunc<Unit, Unit>
        {
            public ILogWriter writer;

            public VersionConstraint Constraint;

            public ModuleSource source;

            public FilePath path;

            public Module Module;

            [DebuggerNonUserCode]
            internal ModuleSourceLogAction(ILogWriter writer, VersionConstraint vc, ModuleSource source, FilePath path, Module md)
            {
                this.writer = writer;
                this.Constraint = vc;
                this.source = source;
                this.path = path;
                this.Module = md;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                writer.WriteEquality("Path", path.Name);
                writer.Newline();
                writer.WriteEquality("Source", source);
                writer.Newline();
                Typex_Module.WriteSummary(Module, writer, null);
                // An empty instruction array writes a line with no content, separating the summary
                // from the constraint that follows.
                Typex_ILogWriter.WriteLine(writer, System.Array.Empty<LogInstr>());
                Typex_ILogWriter.Indented(writer, new ApplicationConstraintAction(writer, Constraint));
                return null;
            }
        }

        /// <summary>
        /// Like ModuleSourceLogAction, but writes the dependency's report after the summary and
        /// hands the constraint to Indented through WriteDependencyConstraintAction, so no
        /// Application label is written.
        /// </summary>
        [Serializable]
        internal sealed class ModuleDependencyLogAction : FSharpFunc<Unit, Unit>
        {
            public ILogWriter writer;

            public VersionConstraint Constraint;

            public ModuleSource source;

            public FilePath path;

            public Module Module;

            public ModuleDependency Dependency;

            [DebuggerNonUserCode]
            internal ModuleDependencyLogAction(ILogWriter writer, VersionConstraint vc, ModuleSource source, FilePath path, Module md, ModuleDependency dep)
            {
                this.writer = writer;
                this.Constraint = vc;
                this.source = source;
                this.path = path;
                this.Module = md;
                this.Dependency = dep;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                writer.WriteEquality("Path", path.Name);
                writer.Newline();
                writer.WriteEquality("Source", source);
                writer.Newline();
                Typex_Module.WriteSummary(Module, writer, null);
                Typex_ILogWriter.WriteLine(writer, System.Array.Empty<LogInstr>());
                Typex_Module.WriteReport(Dependency, writer);
                Typex_ILogWriter.Indented(writer, new WriteDependencyConstraintAction(writer, Constraint));
                return null;
            }
        }

        /// <summary>
        /// Deferred writer that ModuleLogAction hands to Indented after the module summary.
        /// </summary>
        [Serializable]
        internal sealed class WriteConstraintAction : FSharpFunc<Unit, Unit>
        {
            public ILogWriter writer;

            public VersionConstraint Constraint;

            [DebuggerNonUserCode]
            internal WriteConstraintAction(ILogWriter writer, VersionConstraint vc)
            {
                this.writer = writer;
                this.Constraint = vc;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                Constraint.Write(writer);
                return null;
            }
        }

        /// <summary>
        /// Shorter module block with no source line and no empty line: path name, summary, then the
        /// constraint passed to Indented.
        /// </summary>
        [Serializable]
        internal sealed class ModuleLogAction : FSharpFunc<Unit, Unit>
        {
            public ILogWriter writer;

            public VersionConstraint Constraint;

            public FilePath path;

            public Module Module;

            [DebuggerNonUserCode]
            internal ModuleLogAction(ILogWriter writer, VersionConstraint vc, FilePath path, Module md)
            {
                this.writer = writer;
                this.Constraint = vc;
                this.path = path;
                this.Module = md;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                writer.WriteEquality("Path", path.Name);
                writer.Newline();
                Typex_Module.WriteSummary(Module, writer, null);
                Typex_ILogWriter.Indented(writer, new WriteConstraintAction(writer, Constraint));
                return null;
            }
        }

        /// <summary>
        /// Predicate matching constraints whose ModuleSource equals the captured one under F#
        /// generic equality, so the source values are compared by the equality their type defines.
        /// </summary>
        [Serializable]
        internal sealed class ModuleSourceMatcher : FSharpFunc<TraceableVersionConstraint, bool>
        {
            public ModuleSource moduleSource;

            [DebuggerNonUserCode]
            internal ModuleSourceMatcher(ModuleSource moduleSource)
            {
                this.moduleSource = moduleSource;
            }

            public override bool Invoke(TraceableVersionConstraint x)
            {
                return x.ModuleSource.Equals(moduleSource, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        /// <summary>
        /// Writes the target's constraints together with the constraint that could not be
        /// satisfied. It has no constructor; whoever creates it sets both fields directly, and both
        /// must be assigned before Invoke.
        /// </summary>
        [Serializable]
        internal sealed class UnsatisfiableConstraintLogAction : FSharpFunc<Unit, Unit>
        {
            public UnsatisfiableVersionConstraintException @this;

            public ILogWriter writer;

            public override Unit Invoke(Unit unitVar0)
            {
                // The rejected constraint is wrapped in Some and passed to Add, and what Add
                // returns is written, so the failing constraint appears alongside the target's
                // other constraints.
                this.@this.target.Constraints.Add(FSharpOption<TraceableVersionConstraint>.Some(this.@this.versionConstraint)).Write(writer);
                return null;
            }
        }

        /// <summary>
        /// Writes only the constraint that could not be resolved; UnresolvableTargetLogAction
        /// writes the target's constraints for the same exception.
        /// </summary>
        [Serializable]
        internal sealed class UnresolvableConstraintLogAction : FSharpFunc<Unit, Unit>
        {
            public UnresolvableVersionConstraintException @this;

            public ILogWriter writer;

            public override Unit Invoke(Unit unitVar0)
            {
                this.@this.versionConstraint.Write(writer);
                return null;
            }
        }

        [Serializable]
        internal sealed class UnresolvableTargetLogAction : FSharpFunc<Unit, Unit>
        {
            public UnresolvableVersionConstraintException @this;

            public ILogWriter writer;

            public override Unit Invoke(Unit unitVar0)
            {
                this.@this.target.Constraints.Write(writer);
                return null;
            }
        }

        /// <summary>
        /// Runs Resolve on the captured constraints and writes the outcome, either the chosen
        /// version or a description of the conflict, ending with a newline in every case.
        /// </summary>
        [Serializable]
        internal sealed class ResolveResultLogAction : FSharpFunc<Unit, Unit>
        {
            public ResolvableVersionConstraints @this;

            public ILogWriter writer;

            public override Unit Invoke(Unit unitVar0)
            {
                FSharpResult<VersionConstraint, VersionConstraintsConflict> fSharpResult = this.@this.Resolve;
                if (fSharpResult.IsOk)
                {
                    VersionConstraint resultValue = fSharpResult.ResultValue;
                    VersionConstraint versionConstraint = resultValue;
                    // An exact result prints as an equality; any other success value is cast to
                    // AtLeast and printed as a greater-or-equal bound, so a success case of
                    // another kind would throw InvalidCastException at the cast.
                    if (versionConstraint is VersionConstraint.Exact)
                    {
                        VersionConstraint.Exact exact = (VersionConstraint.Exact)versionConstraint;
                        Version specificVersion = exact._specificVersion;
                        writer.WriteEquality("version:l", specificVersion);
                    }
                    else
                    {
                        VersionConstraint.AtLeast atLeast = (VersionConstraint.AtLeast)versionConstraint;
                        Version minimumVersion = atLeast._minimumVersion;
                        Typex_ILogWriter.WriteGreaterOrEqual(writer, "version:l", minimumVersion);
                    }
                }
                else
                {
                    VersionConstraintsConflict errorValue = fSharpResult.ErrorValue;
                    VersionConstraintsConflict versionConstraintsConflict = errorValue;
                    // Conflict cases: several exact versions are listed one per line; an exact
                    // version under the top minimum prints both of them; any other conflict is
                    // reported as unconstrained.
                    if (versionConstraintsConflict is VersionConstraintsConflict.MultipleExactVersions)
                    {
                        VersionConstraintsConflict.MultipleExactVersions multipleExactVersions = (VersionConstraintsConflict.MultipleExactVersions)versionConstraintsConflict;
                        IImmutableSet<TraceableVersionConstraint> versions = multipleExactVersions._versions;
                        Typex_ILogWriter.WriteLine(writer, "Version conflict: multiple exact versions");
                        Typex_ILogWriter.Indented(writer, new ExactVersionsHolder(writer, versions));
                    }
                    else if (versionConstraintsConflict is VersionConstraintsConflict.ExactVersionBelowTopMinimumVersion)
                    {
                        VersionConstraintsConflict.ExactVersionBelowTopMinimumVersion exactVersionBelowTopMinimumVersion = (VersionConstraintsConflict.ExactVersionBelowTopMinimumVersion)versionConstraintsConflict;
                        TraceableVersionConstraint min = exactVersionBelowTopMinimumVersion._min;
                        TraceableVersionConstraint exact2 = exactVersionBelowTopMinimumVersion._exact;
                        Typex_ILogWriter.WriteLine(writer, "Version conflict: exact version below top minimum version:");
                        Typex_ILogWriter.Indented(writer, new ExactBelowMinimumLogAction(writer, min, exact2));
                    }
                    else
                    {
                        Typex_ILogWriter.WriteLine(writer, "Version conflict: version is unconstrained.");
                    }
                }
                writer.Newline();
                return null;
            }
        }

        [Serializable]
        internal sealed class ExactVersionsHolder : FSharpFunc<Unit, Unit>
        {
            public ILogWriter writer;

            public IImmutableSet<TraceableVersionConstraint> versions;

            [DebuggerNonUserCode]
            internal ExactVersionsHolder(ILogWriter writer, IImmutableSet<TraceableVersionConstraint> versions)
            {
                this.writer = writer;
                this.versions = versions;
            }
            /// <summary>
            /// Versions are written in the set's own enumeration order, one equality line each,
            /// with nothing written for an empty set.
            /// </summary>
            public override Unit Invoke(Unit unitVar0) { foreach (TraceableVersionConstraint version in versions) { writer.WriteEquality("Version:l", version); writer.Newline(); } return null; }
        }

        [Serializable]
        internal sealed class ExactBelowMinimumLogAction : FSharpFunc<Unit, Unit>
        {
            public ILogWriter writer;

            public TraceableVersionConstraint min;

            public TraceableVersionConstraint exact;

            [DebuggerNonUserCode]
            internal ExactBelowMinimumLogAction(ILogWriter writer, TraceableVersionConstraint min, TraceableVersionConstraint exact)
            {
                this.writer = writer;
                this.min = min;
                this.exact = exact;
            }

            /// <summary>
            /// The exact constraint is written first and the minimum it falls below second, each
            /// followed by a newline.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                writer.WriteEquality("Version:l", exact);
                writer.Newline();
                Typex_ILogWriter.WriteGreaterOrEqual(writer, "Version:l", min);
                writer.Newline();
                return null;
            }
        }

        /// <summary>
        /// Writes the word Application and then the constraint text; this method writes nothing
        /// between them.
        /// </summary>
        [Serializable]
        internal sealed class ApplicationConstraintAction : FSharpFunc<Unit, Unit>
        {
            public ILogWriter writer;

            public VersionConstraint Constraint;

            [DebuggerNonUserCode]
            internal ApplicationConstraintAction(ILogWriter writer, VersionConstraint vc)
            {
                this.writer = writer;
                this.Constraint = vc;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                writer.Text("Application");
                Constraint.Write(writer);
                return null;
            }
        }

        /// <summary>
        /// Predicate that is true only for the Intrinsic case of TraceableVersionConstraint.
        /// </summary>
        [Serializable]
        internal sealed class IntrinsicConstraintFilter : FSharpFunc<TraceableVersionConstraint, bool>
        {
            [DebuggerNonUserCode]
            internal IntrinsicConstraintFilter()
            {
            }

            public override bool Invoke(TraceableVersionConstraint x)
            {
                if (x is TraceableVersionConstraint.Intrinsic)
                {
                    return true;
                }
                return false;
            }

            internal static readonly IntrinsicConstraintFilter Instance = new IntrinsicConstraintFilter();
        }

        /// <summary>
        /// Predicate that rejects constraints whose inner constraint is AtLeast, keeping Exact
        /// constraints and any other kind.
        /// </summary>
        [Serializable]
        internal sealed class NonAtLeastFilter : FSharpFunc<TraceableVersionConstraint, bool>
        {
            [DebuggerNonUserCode]
            internal NonAtLeastFilter()
            {
            }

            public override bool Invoke(TraceableVersionConstraint _arg1)
            {
                return !(_arg1.Constraint is VersionConstraint.AtLeast);
            }

            internal static readonly NonAtLeastFilter Instance = new NonAtLeastFilter();
        }

        /// <summary>
        /// Applies the same test as NonAtLeastFilter, held as its own shared instance.
        /// </summary>
        [Serializable]
        internal sealed class NonAtLeastSecondFilter : FSharpFunc<TraceableVersionConstraint, bool>
        {
            [DebuggerNonUserCode]
            internal NonAtLeastSecondFilter()
            {
            }

            public override bool Invoke(TraceableVersionConstraint _arg2)
            {
                return !(_arg2.Constraint is VersionConstraint.AtLeast);
            }

            internal static readonly NonAtLeastSecondFilter Instance = new NonAtLeastSecondFilter();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int InitState;

        /// <summary>
        /// Builds the strict and the version-only TraceableVersionConstraintEqualityComparer
        /// instances. Each Volatile.Write publishes the new state only after the preceding instance
        /// field has been stored, so a thread that reads InitState as 2 or 3 also sees the matching
        /// instance.
        /// </summary>
        static VersionConstraintLog()
        {
            TraceableVersionConstraintEqualityComparer.strictInstance = new TraceableVersionConstraintEqualityComparer(TraceableVersionConstraintEqualityComparerCriteria.Strict);
            Volatile.Write(ref TraceableVersionConstraintEqualityComparer.InitState, 2);
            TraceableVersionConstraintEqualityComparer.justVersionConstraintsInstance = new TraceableVersionConstraintEqualityComparer(TraceableVersionConstraintEqualityComparerCriteria.JustVersionConstraints);
            Volatile.Write(ref TraceableVersionConstraintEqualityComparer.InitState, 3);
        }
    }
}
