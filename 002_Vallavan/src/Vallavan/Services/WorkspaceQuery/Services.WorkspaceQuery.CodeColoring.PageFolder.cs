/*
 * Joins the coloring entries produced by a fold over a page or page extension into one sequence.
 * Each folded child carries a Result sequence of entries, each a node path paired with an optional
 * variable-declaration group, a statement and a position array. PageFoldClosure concatenates the
 * property result, then whichever optional layout, action, view and analysis-view results are
 * present, then the trailing declarations result, always in that order. PageFolder passes a page
 * body's combined result through unchanged. ColoringScope2 takes the page-extension parts and
 * returns an ExtensionPipelineStep holding them until the last two arguments arrive. Absent
 * options are null, and Seq.append defers all enumeration to the caller.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.WorkspaceQuery
{
    public static partial class CodeColoring
    {
        internal sealed partial class PageFoldClosure : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.AnalysisViews, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>>, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
        {
            // Two-argument form of the page fold step: the property, layout, action and view
            // accumulators come from this closure's own fields, while the analysis-view option and
            // the trailing declarations accumulator (variable lists, procedure, event, positions)
            // arrive as arguments. The result is built as a chain of appends, so output order is
            // property entries, layout, actions, views, analysis views, then the declarations
            // part. Because the chain uses Seq.append, no child sequence is walked here; each
            // Result is only read as a reference and enumerated later.
            public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.AnalysisViews, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>> avacc, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> cacc)
            {
                // The property accumulator is not optional, so its Result is always the start of
                // the chain; the next three locals are F# options and may be null, which is how
                // None is represented at runtime.
                global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> properties = this.pacc;
                // Layout is optional; when it is None the layout step below is skipped rather than
                // appending an empty sequence.
                global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageLayout, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>> layout = this.placc;
                // Actions, like layout, may be None and are then left out of the chain with no
                // placeholder.
                global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageActions, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>> actions = this.paacc;
                // Views are the last field-held option; after this, only the two invocation
                // arguments remain to be added.
                global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageViews, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>> views = this.pvacc;

                // Base of the concatenation; every later step appends onto the sequence built so
                // far, so this is always enumerated first.
                global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> propertyEntries = properties.Result;

                // Each with* local holds the chain after one optional part, so a missing part
                // simply forwards the previous local unchanged.
                global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> withLayout;
                // A null option means the page had no layout section; Value is read only in the
                // Some branch, since reading it on None would throw.
                if ((layout != null))
                {
                    // Appends the layout entries after the properties. Example: 2 property entries
                    // plus 3 layout entries give a lazy sequence of 5, properties first.
                    withLayout = global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>(propertyEntries, layout.Value.Result);
                }
                else
                {
                    // No layout: the chain continues from the property entries alone, so nothing
                    // is added and the order of the rest is unchanged.
                    withLayout = propertyEntries;
                }

                // Second link of the chain; it builds on withLayout whether or not layout was
                // present.
                global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> withActions;
                // Same None test as for layout: null means the page has no actions section.
                if ((actions != null))
                {
                    // Action entries come after any layout entries. With 2 properties, no layout
                    // and 1 action, this yields 3 entries: the 2 properties, then the action.
                    withActions = global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>(withLayout, actions.Value.Result);
                }
                else
                {
                    // No actions: the previous chain is forwarded as is.
                    withActions = withLayout;
                }

                // Third link; views are the last part taken from this closure's fields.
                global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> withViews;
                // Null means the page has no views section, and Value is then never touched.
                if ((views != null))
                {
                    // View entries follow actions. Continuing the example, 2 properties and 1
                    // action plus 2 view entries make 5 entries in that order.
                    withViews = global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>(withActions, views.Value.Result);
                }
                else
                {
                    // No views: forwards the chain unchanged.
                    withViews = withActions;
                }

                // Fourth link, built from the first invocation argument rather than a field, so it
                // depends on what the caller passes in.
                global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> withAnalysisViews;
                // avacc is an F# option like the fields above; null means no analysis-views
                // section was folded.
                if ((avacc != null))
                {
                    // Analysis-view entries come after views and before the declarations part,
                    // keeping the fixed section order.
                    withAnalysisViews = global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>(withViews, avacc.Value.Result);
                }
                else
                {
                    // No analysis views: forwards the chain unchanged.
                    withAnalysisViews = withViews;
                }

                // The declarations accumulator is not optional and is appended last, so its
                // entries always close the sequence. Worked order: properties 2, layout none,
                // actions 1, views none, analysis views 3, declarations 4 gives 10 entries as 2,
                // 1, 3, then 4. Nothing is enumerated until the caller iterates the returned
                // sequence.
                return global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>(withAnalysisViews, cacc.Result);
            }
        }

        /// <summary>
        /// Page fold step for the full page node; marked serializable like the other closures here
        /// so instances can go through .NET serialization.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class PageFolder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, int, string, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageLayout>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageActions>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageViews>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.AnalysisViews>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
        {
            // The constructor does no work; the attribute keeps the debugger from stepping into
            // it.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal PageFolder()
            {
            }
            
            // Five-argument fold step for a page: node path, integer id, name, the folded page
            // body and a position array. Only the folded body is used; ctx, id, name and p are
            // ignored, so the page node adds no entries of its own.
            public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, int id, string name, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageLayout>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageActions>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageViews>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.AnalysisViews>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> pbacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // The body accumulator already holds the combined entries for every page part, so
                // returning its Result unchanged passes them up as the page's own result. Example:
                // if the body folded to 10 entries, the page yields the same 10, in the same
                // order.
                return pbacc.Result;
            }
            
            // PageFolder has no fields and no state, so one shared instance serves every call
            // instead of allocating per use.
            internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.PageFolder Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.PageFolder();
        }
        
        /// <summary>
        /// Fold step for a page extension, shaped as a curried function: it takes the node path and
        /// the property, extension-layout, extension-actions and extension-views accumulators, and
        /// returns a function still waiting for the analysis-views option and the trailing
        /// declarations accumulator.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class ColoringScope2 : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageExtensionLayout, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageExtensionActions, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageExtensionViews, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageExtensionAnalysisViews, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>>>
        {
            // The constructor has no work to do; the attribute hides it from the debugger when
            // stepping.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ColoringScope2()
            {
            }
            
            // Produces no entries itself. It builds and returns an ExtensionPipelineStep, a
            // two-argument closure, so callers that have all seven values can supply the last two
            // in one call rather than through two nested function calls.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageExtensionAnalysisViews, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> pacc, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageExtensionLayout, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>> pelaccOpt, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageExtensionActions, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>> peaaccOpt, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageExtensionViews, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>> pvaccOpt)
            {
                // The new step is built from this factory instance plus the five arguments
                // unchanged, so each call yields a fresh step tied to that extension's
                // accumulators; no combining happens until the step is invoked.
                return new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ExtensionPipelineStep(this, ctx, pacc, pelaccOpt, peaaccOpt, pvaccOpt);
            }
            
            // ColoringScope2 holds no state, so one shared instance is reused; per-call data lives
            // only in the ExtensionPipelineStep it returns.
            internal static readonly global::Vallavan.Services.WorkspaceQuery.CodeColoring.ColoringScope2 Instance = new global::Vallavan.Services.WorkspaceQuery.CodeColoring.ColoringScope2();
        }
        
        [global::System.Serializable()]
        internal sealed partial class ExtensionPipelineStep : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageExtensionAnalysisViews, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>>, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
        {
            // Points back to the ColoringScope2 that built this step; the attribute keeps it out
            // of debugger variable views.
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Vallavan.Services.WorkspaceQuery.CodeColoring.ColoringScope2 Factory;
            
            // Node path of the page extension, as passed to ColoringScope2.Invoke.
            public global::Vallavan.Semantics.NodePath ctx;
            
            // Property accumulator for the extension. It is not an option, so it is always
            // present, unlike the three fields after it.
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> pacc;
            
            // Optional extension-layout accumulator; null stands for None when the extension has
            // no layout section.
            public global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageExtensionLayout, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>> pelaccOpt;
            
            // Optional extension-actions accumulator; null means no actions section.
            public global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageExtensionActions, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>> peaaccOpt;
            
            // Optional extension-views accumulator; null means no views section. Together with the
            // fields above it is all the state this step carries, along with the two arguments its
            // caller still has to supply.
            public global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageExtensionViews, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>> pvaccOpt;
        }
    }
}
