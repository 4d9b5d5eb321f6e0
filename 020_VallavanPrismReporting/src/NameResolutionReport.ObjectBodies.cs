/*
 * Each class here is a function object that serves as one handler in a fold over syntax nodes: it
 * receives a NodePath plus the already-folded results of a node's children and returns the
 * parent's IEnumerable<NameResolutionResult>. Combiners with two accumulators join their results
 * with SeqModule.Append, so the first accumulator's results come before the second's and nothing
 * is enumerated until the caller iterates. Factory classes take the leading arguments and return
 * an object (PositionedResolver, InterfaceResolver, PageResultsAppender) that stores them and
 * waits for the remaining ones, such as positions or code members. Handlers without fields are
 * shared through one static readonly instance (Appender, Factory or Resolver). The result always
 * comes from the Result of the folded accumulators; the context, ids, names and positions passed
 * in do not change it.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;

namespace Vallavan.Prism.Reporting
{
    public static partial class NameResolutionReport
    {
        internal sealed partial class ConstantResolution : FSharpFunc<Vallavan.Semantics.NodePath, IEnumerable<NameResolutionResult>>
        {
            /// <summary>
            /// The constructor stores the sequence as it is given; DebuggerNonUserCode makes the
            /// debugger step over it.
            /// </summary>
            [DebuggerNonUserCode]
            internal ConstantResolution(IEnumerable<NameResolutionResult> initial)
            {
                this.initial = initial;
            }
            
            /// <summary>
            /// Returns the stored sequence object itself for every NodePath, so every caller gets
            /// the same instance. If that instance is a lazy sequence, each enumeration runs it
            /// again.
            /// </summary>
            public override IEnumerable<NameResolutionResult> Invoke(Vallavan.Semantics.NodePath ctx)
            {
                return this.initial;
            }
        }
        
        /// <summary>
        /// Joins the folded results of two DotNetTypeDeclaration nodes into one sequence for their
        /// parent.
        /// </summary>
        [Serializable]
        internal sealed class DotNetTypeDeclarationResolver : 
            OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.DotNetTypeDeclaration, IEnumerable<NameResolutionResult>>, Vallavan.Folder.Folded<Vallavan.Syntax.DotNetTypeDeclaration, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
        {
            [DebuggerNonUserCode]
            internal DotNetTypeDeclarationResolver()
            {
            }

            /// <summary>
            /// The ctx argument does not affect the result; only the two accumulators' Result
            /// values are used.
            /// </summary>
            public override IEnumerable<NameResolutionResult> Invoke(
                Vallavan.Semantics.NodePath ctx,
                Vallavan.Folder.Folded<Vallavan.Syntax.DotNetTypeDeclaration, IEnumerable<NameResolutionResult>> t1acc,
                Vallavan.Folder.Folded<Vallavan.Syntax.DotNetTypeDeclaration, IEnumerable<NameResolutionResult>> t2acc)
            {
                // The results keep their order. For example, if t1acc yields [a, b] and t2acc
                // yields [c], the output yields [a, b, c], built lazily when the caller
                // enumerates.
                return Microsoft.FSharp.Collections.SeqModule.Append<NameResolutionResult>(t1acc.Result, t2acc.Result);
            }
            
            /// <summary>
            /// The class has no fields, so this single instance serves every call to the fold.
            /// </summary>
            internal static readonly NameResolutionReport.DotNetTypeDeclarationResolver Appender = new NameResolutionReport.DotNetTypeDeclarationResolver();
        }

        /// <summary>
        /// Takes the five leading arguments for an object-expression node and returns a function
        /// that still needs the node's position array.
        /// </summary>
        [Serializable]
        internal sealed class ObjectExpressionResolver : 
            OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Identifier, Vallavan.Syntax.Expression, FSharpOption<Vallavan.Syntax.Identifier>, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>>, 
                FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<NameResolutionResult>>>
        {
            [DebuggerNonUserCode]
            internal ObjectExpressionResolver()
            {
            }

            [DebuggerNonUserCode]
            public override FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<NameResolutionResult>> Invoke(
                Vallavan.Semantics.NodePath ctx, 
                Vallavan.Syntax.Identifier id, 
                Vallavan.Syntax.Expression exp, 
                FSharpOption<Vallavan.Syntax.Identifier> alias, 
                Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>> pacc)
            {
                // Stores every argument in a new PositionedResolver together with this factory, so
                // the fold can supply the positions later as a separate call.
                return new NameResolutionReport.PositionedResolver(this, ctx, id, exp, alias, pacc);
            }
            
            /// <summary>
            /// This shared instance is the entry point; it holds no state of its own.
            /// </summary>
            internal static readonly NameResolutionReport.ObjectExpressionResolver Factory = new NameResolutionReport.ObjectExpressionResolver();
        }

        /// <summary>
        /// Holds the arguments stored by ObjectExpressionResolver and produces the node's results
        /// once it is given the positions.
        /// </summary>
        [Serializable]
        internal sealed class PositionedResolver : 
            FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<NameResolutionResult>>
        {
            /// <summary>
            /// DebuggerBrowsable(Never) hides this back-reference in debugger variable windows.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NameResolutionReport.ObjectExpressionResolver ParentFactory;

            public Vallavan.Semantics.NodePath ctx;

            public Vallavan.Syntax.Identifier id;

            public Vallavan.Syntax.Expression exp;

            public FSharpOption<Vallavan.Syntax.Identifier> alias;

            /// <summary>
            /// The folded results of the node's properties; Invoke reads only this field.
            /// </summary>
            public Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>> pacc;

            /// <summary>
            /// Each field is assigned once, here, from the values ObjectExpressionResolver.Invoke
            /// passes in.
            /// </summary>
            [DebuggerNonUserCode]
            internal PositionedResolver(ObjectExpressionResolver parent, Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Identifier id, Vallavan.Syntax.Expression exp, FSharpOption<Vallavan.Syntax.Identifier> alias, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>> pacc)
            {
                this.ParentFactory = parent;
                this.ctx = ctx;
                this.id = id;
                this.exp = exp;
                this.alias = alias;
                this.pacc = pacc;
            }
            
            /// <summary>
            /// Ignores p and the other stored fields. Two calls with different position arrays
            /// return the same pacc.Result sequence.
            /// </summary>
            public override IEnumerable<NameResolutionResult> Invoke(ImmutableArray<Vallavan.Syntax.Position> p)
            {
                return this.pacc.Result;
            }
        }

        /// <summary>
        /// Joins a node's folded property results with the folded results of its code members: the
        /// tuple of variable declarations, procedure, event and positions.
        /// </summary>
        [Serializable]
        internal sealed class ObjectPropertyResolver : 
            OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>>, Vallavan.Folder.Folded<Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
        {
            [DebuggerNonUserCode]
            internal ObjectPropertyResolver()
            {
            }

            public override IEnumerable<NameResolutionResult> Invoke(
                Vallavan.Semantics.NodePath ctx,
                Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>> pacc,
                Vallavan.Folder.Folded<Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>, IEnumerable<NameResolutionResult>> cacc)
            {
                // Property results come first and code-member results follow. For example,
                // properties [p1] and code [c1, c2] give [p1, c1, c2].
                return Microsoft.FSharp.Collections.SeqModule.Append<NameResolutionResult>(pacc.Result, cacc.Result);
            }
            
            /// <summary>
            /// A stateless shared instance used as the combiner for this node shape.
            /// </summary>
            internal static readonly NameResolutionReport.ObjectPropertyResolver Appender = new NameResolutionReport.ObjectPropertyResolver();
        }

        /// <summary>
        /// Takes the context, the numeric id, the name, the list of object references and the
        /// folded body accumulator, and returns a function that waits for the position array.
        /// </summary>
        [Serializable]
        internal sealed class InterfaceResolverFactory :
            OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, int, string, FSharpList<Vallavan.Syntax.ObjectReference>, Vallavan.Folder.Folded<Tuple<Vallavan.Syntax.Property, Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>>, IEnumerable<NameResolutionResult>>,
                FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<NameResolutionResult>>>
        {
            [DebuggerNonUserCode]
            internal InterfaceResolverFactory()
            {
            }

            [DebuggerNonUserCode]
            public override FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<NameResolutionResult>> Invoke(
                Vallavan.Semantics.NodePath ctx, 
                int id, 
                string name, 
                FSharpList<Vallavan.Syntax.ObjectReference> interfaces,
                Vallavan.Folder.Folded<Tuple<Vallavan.Syntax.Property, Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>>, IEnumerable<NameResolutionResult>> cbacc)
            {
                // Stores all five arguments and this factory in an InterfaceResolver; nothing is
                // computed until that object is invoked.
                return new NameResolutionReport.InterfaceResolver(this, ctx, id, name, interfaces, cbacc);
            }

            /// <summary>
            /// The single factory instance; it has no fields, so sharing it carries no state
            /// between nodes.
            /// </summary>
            internal static readonly NameResolutionReport.InterfaceResolverFactory Factory = new NameResolutionReport.InterfaceResolverFactory();
        }

        /// <summary>
        /// Holds the arguments stored by InterfaceResolverFactory until the positions arrive.
        /// </summary>
        [Serializable]
        internal sealed class InterfaceResolver : 
            FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<NameResolutionResult>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NameResolutionReport.InterfaceResolverFactory ParentFactory;

            public Vallavan.Semantics.NodePath ctx;

            public int id;

            public string name;

            public FSharpList<Vallavan.Syntax.ObjectReference> interfaces;

            /// <summary>
            /// The folded body accumulator: properties paired with the code-member tuple. Invoke
            /// returns its Result.
            /// </summary>
            public Vallavan.Folder.Folded<Tuple<Vallavan.Syntax.Property, Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>>, IEnumerable<NameResolutionResult>> cbacc;

            /// <summary>
            /// The fields are set only here, from InterfaceResolverFactory.Invoke.
            /// </summary>
            [DebuggerNonUserCode]
            internal InterfaceResolver(InterfaceResolverFactory parent, Vallavan.Semantics.NodePath ctx, int id, string name, FSharpList<Vallavan.Syntax.ObjectReference> interfaces, Vallavan.Folder.Folded<Tuple<Vallavan.Syntax.Property, Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>>, IEnumerable<NameResolutionResult>> cbacc)
            {
                this.ParentFactory = parent;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.interfaces = interfaces;
                this.cbacc = cbacc;
            }
            
            /// <summary>
            /// The result is the folded body's results alone; the positions, id, name and reference
            /// list have no effect on it.
            /// </summary>
            public override IEnumerable<NameResolutionResult> Invoke(ImmutableArray<Vallavan.Syntax.Position> p)
            {
                return this.cbacc.Result;
            }
        }

        /// <summary>
        /// Combines a node's folded property results with the folded results of a single
        /// ProcedureDeclaration.
        /// </summary>
        [Serializable]
        internal sealed class ProcedureObjectResolver : 
            OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>>, Vallavan.Folder.Folded<Vallavan.Syntax.ProcedureDeclaration, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
        {
            [DebuggerNonUserCode]
            internal ProcedureObjectResolver()
            {
            }

            public override 
                IEnumerable<NameResolutionResult> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>> pacc, Vallavan.Folder.Folded<Vallavan.Syntax.ProcedureDeclaration, IEnumerable<NameResolutionResult>> pdacc)
            {
                // Property results are placed before the procedure's results in the combined
                // sequence.
                return Microsoft.FSharp.Collections.SeqModule.Append<NameResolutionResult>(pacc.Result, pdacc.Result);
            }

            /// <summary>
            /// A shared stateless combiner instance.
            /// </summary>
            internal static readonly NameResolutionReport.ProcedureObjectResolver Appender = new NameResolutionReport.ProcedureObjectResolver();
        }

        /// <summary>
        /// Takes all five arguments, positions included, in one call and returns the folded body
        /// results directly, without an intermediate closure.
        /// </summary>
        [Serializable]
        internal sealed class InheritedResolver : 
            OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, string, FSharpList<Vallavan.Syntax.ObjectReference>, Vallavan.Folder.Folded<Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.ProcedureDeclaration>, IEnumerable<NameResolutionResult>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<NameResolutionResult>>
        {
            [DebuggerNonUserCode]
            internal InheritedResolver()
            {
            }

            /// <summary>
            /// Only ibacc contributes to the output; the string, the reference list and the
            /// positions are accepted so the signature matches the fold's handler shape.
            /// </summary>
            public override
                IEnumerable<NameResolutionResult> Invoke(
                    Vallavan.Semantics.NodePath ctx, 
                    string extends, 
                    FSharpList<Vallavan.Syntax.ObjectReference> name, 
                    Vallavan.Folder.Folded<Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.ProcedureDeclaration>, IEnumerable<NameResolutionResult>> ibacc, 
                    ImmutableArray<Vallavan.Syntax.Position> p)
            {
                // Returns the body accumulator's Result unchanged, with no copying or filtering.
                return ibacc.Result;
            }

            /// <summary>
            /// The shared instance that the fold calls for this node kind.
            /// </summary>
            internal static readonly NameResolutionReport.InheritedResolver Resolver = new NameResolutionReport.InheritedResolver();
        }

        /// <summary>
        /// Takes the first five arguments (context, properties and the optional layout, actions and
        /// views) and returns a curried function that takes the optional analysis views and then
        /// the code members.
        /// </summary>
        [Serializable]
        internal sealed class ObjectLayoutResolver : 
            OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>>, FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageLayout, IEnumerable<NameResolutionResult>>>, FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageActions, IEnumerable<NameResolutionResult>>>, FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageViews, IEnumerable<NameResolutionResult>>>, 
                FSharpFunc<FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.AnalysisViews, IEnumerable<NameResolutionResult>>>, FSharpFunc<Vallavan.Folder.Folded<Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>>>
        {
            [DebuggerNonUserCode]
            internal ObjectLayoutResolver()
            {
            }

            [DebuggerNonUserCode]
            public override FSharpFunc<FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.AnalysisViews, IEnumerable<NameResolutionResult>>>, FSharpFunc<Vallavan.Folder.Folded<Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>> Invoke(
                Vallavan.Semantics.NodePath ctx, 
                Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>> pacc, 
                FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageLayout, IEnumerable<NameResolutionResult>>> placc,
                FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageActions, IEnumerable<NameResolutionResult>>> paacc,
                FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageViews, IEnumerable<NameResolutionResult>>> pvacc)
            {
                // Stores the arguments given so far in a PageResultsAppender, which finishes the
                // combination when the last two arguments arrive.
                return new NameResolutionReport.PageResultsAppender(this, ctx, pacc, placc, paacc, pvacc);
            }
            
            /// <summary>
            /// A stateless factory shared by every call.
            /// </summary>
            internal static readonly NameResolutionReport.ObjectLayoutResolver Factory = new NameResolutionReport.ObjectLayoutResolver();
        }

        /// <summary>
        /// Finishes combining results for a node that has properties, up to four optional sections
        /// and code members.
        /// </summary>
        [Serializable]
        internal sealed class PageResultsAppender :
            OptimizedClosures.FSharpFunc<FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.AnalysisViews, IEnumerable<NameResolutionResult>>>, 
                Vallavan.Folder.Folded<Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NameResolutionReport.ObjectLayoutResolver ParentFactory;

            public Vallavan.Semantics.NodePath ctx;

            public Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>> pacc;

            public FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageLayout, IEnumerable<NameResolutionResult>>> placc;

            public FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageActions, IEnumerable<NameResolutionResult>>> paacc;

            public FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageViews, IEnumerable<NameResolutionResult>>> pvacc;

            [DebuggerNonUserCode]
            internal PageResultsAppender(
                NameResolutionReport.ObjectLayoutResolver parent, 
                Vallavan.Semantics.NodePath ctx, 
                Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>> pacc, 
                FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageLayout, IEnumerable<NameResolutionResult>>> placc, 
                FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageActions, IEnumerable<NameResolutionResult>>> paacc, 
                FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageViews, IEnumerable<NameResolutionResult>>> pvacc)
            {
                this.ParentFactory = parent;
                this.ctx = ctx;
                this.pacc = pacc;
                this.placc = placc;
                this.paacc = paacc;
                this.pvacc = pvacc;
            }
            
            /// <summary>
            /// Builds the sequence in a fixed order: properties, layout, actions, views, analysis
            /// views, then code members. An optional section is appended only when it is present.
            /// For example, properties [p1], no layout, actions [a1], no views, analysis views [v1]
            /// and code [c1] give [p1, a1, v1, c1].
            /// </summary>
            public override IEnumerable<NameResolutionResult> Invoke(
                FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.AnalysisViews, IEnumerable<NameResolutionResult>>> avacc,
                Vallavan.Folder.Folded<Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>, IEnumerable<NameResolutionResult>> cacc)
            {
                // The stored values are read into locals once, at the start of the call.
                Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>> pacc = this.pacc;
                FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageLayout, IEnumerable<NameResolutionResult>>> placc = this.placc;
                FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageActions, IEnumerable<NameResolutionResult>>> paacc = this.paacc;
                FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageViews, IEnumerable<NameResolutionResult>>> pvacc = this.pvacc;
                // Properties are not optional, so their results always start the sequence.
                var t2 = pacc.Result;
                IEnumerable<NameResolutionResult> children;
                // In F#, an option value of None is represented as null, so this reference check
                // detects a missing layout section and leaves the sequence as it is.
                if (object.ReferenceEquals(placc, null))
                {
                    children = t2;
                }
                else
                {
                    var placc2 = placc;
                    var t1 = t2;
                    // .Value is read only on this branch, after the null check has confirmed the
                    // option holds a layout accumulator.
                    var t2_1 = placc2.Value;
                    children = Microsoft.FSharp.Collections.SeqModule.Append<NameResolutionResult>(t1, t2_1.Result);
                }
                IEnumerable<NameResolutionResult> t;
                // The same None check applies to actions; when they are absent, children passes
                // through unchanged.
                if (object.ReferenceEquals(paacc, null))
                {
                    t = children;
                }
                else
                {
                    var paacc2 = paacc;
                    var t1_1 = children;
                    var t2_2 = paacc2.Value;
                    // Each Append wraps the previous sequence, so the chain stays lazy and no
                    // section is enumerated until the final result is iterated.
                    t = Microsoft.FSharp.Collections.SeqModule.Append<NameResolutionResult>(t1_1, t2_2.Result);
                }
                IEnumerable<NameResolutionResult> t_;
                // Views follow actions; when they are absent, t is carried forward unchanged.
                if (object.ReferenceEquals(pvacc, null))
                {
                    t_ = t;
                }
                else
                {
                    var pvacc2 = pvacc;
                    var t1_2 = t;
                    var t2_3 = pvacc2.Value;
                    t_ = Microsoft.FSharp.Collections.SeqModule.Append<NameResolutionResult>(t1_2, t2_3.Result);
                }
                IEnumerable<NameResolutionResult> t2_4;
                // The analysis-views accumulator arrives as a call argument, not from a stored
                // field, but the None check is the same.
                if (object.ReferenceEquals(avacc, null))
                {
                    t2_4 = t_;
                }
                else
                {
                    var avacc2 = avacc;
                    var t1_3 = t_;
                    var t2_4_ = avacc2.Value;
                    t2_4 = Microsoft.FSharp.Collections.SeqModule.Append<NameResolutionResult>(t1_3, t2_4_.Result);
                }
                // Code-member results are required and are always appended last, after every
                // optional section that is present.
                return Microsoft.FSharp.Collections.SeqModule.Append<NameResolutionResult>(t2_4, cacc.Result);
            }
        }

        /// <summary>
        /// Takes all arguments of a page node at once and returns the results already folded over
        /// its whole body tuple: properties, the optional layout, actions, views and analysis
        /// views, and the code members.
        /// </summary>
        [Serializable]
        internal sealed class PageBodyResolver : 
            OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, int, string, Vallavan.Folder.Folded<Tuple<Vallavan.Syntax.Property, FSharpOption<Vallavan.Syntax.PageLayout>, FSharpOption<Vallavan.Syntax.PageActions>, FSharpOption<Vallavan.Syntax.PageViews>, FSharpOption<Vallavan.Syntax.AnalysisViews>, Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>>, IEnumerable<NameResolutionResult>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<NameResolutionResult>>
        {
            [DebuggerNonUserCode]
            internal PageBodyResolver()
            {
            }

            /// <summary>
            /// Only pbacc determines the result; the id, name, context and positions do not alter
            /// it.
            /// </summary>
            public override IEnumerable<NameResolutionResult> Invoke(Vallavan.Semantics.NodePath ctx, int id, string name, Vallavan.Folder.Folded<Tuple<Vallavan.Syntax.Property, FSharpOption<Vallavan.Syntax.PageLayout>, FSharpOption<Vallavan.Syntax.PageActions>, FSharpOption<Vallavan.Syntax.PageViews>, FSharpOption<Vallavan.Syntax.AnalysisViews>, Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>>, IEnumerable<NameResolutionResult>> pbacc, ImmutableArray<Vallavan.Syntax.Position> p)
            {
                return pbacc.Result;
            }

            /// <summary>
            /// The single stateless instance used by the fold for this node kind.
            /// </summary>
            internal static readonly NameResolutionReport.PageBodyResolver Resolver = new NameResolutionReport.PageBodyResolver();
        }

        [Serializable]
        internal sealed partial class ExtensionPageResultsFactory :
            OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<NameResolutionResult>>, FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageExtensionLayout, IEnumerable<NameResolutionResult>>>, FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageExtensionActions, IEnumerable<NameResolutionResult>>>, FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageExtensionViews, IEnumerable<NameResolutionResult>>>, 
                FSharpFunc<FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageExtensionAnalysisViews, IEnumerable<NameResolutionResult>>>, FSharpFunc<Vallavan.Folder.Folded<Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, ImmutableArray<Vallavan.Syntax.Position>>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>>>
        {
            /// <summary>
            /// The constructor holds no state. By its type arguments, this class takes a page
            /// extension's properties and optional extension layout, actions and views, then
            /// returns a function of the optional extension analysis views and the code members.
            /// </summary>
            [DebuggerNonUserCode]
            internal ExtensionPageResultsFactory()
            {
            }
        }
    }
}
