/*
 * Supplies a set of curried callbacks, stored as static FSharpFunc fields, that take folded pieces
 * of property, page-extension and report-data-item syntax. Each field is built from nested
 * FSharpFunc.FromConverter lambdas, so a caller applies one argument at a time and each step
 * returns the next function until the last argument produces Unit. The using aliases name the
 * Folded tuple shapes passed in, each pairing a syntax tuple with a Unit result type. No callback
 * writes any shared state: the property finders return the accumulator's Result, and the
 * declaration finders return null, which is how F# represents the unit value in .NET.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;
using PDeclarationAccumulator = Vallavan.Folder.Folded<
    System.Tuple<
        Vallavan.Syntax.Property,
        Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>,
        Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionActions>,
        Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionViews>,
        Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionAnalysisViews>
    >,
    Microsoft.FSharp.Core.Unit
>;
using PEBAccumulator = Vallavan.Folder.Folded<
    System.Tuple<
        Vallavan.Syntax.Property,
        Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>,
        Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionActions>,
        Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionViews>,
        Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionAnalysisViews>,
        System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>
    >,
    Microsoft.FSharp.Core.Unit
>;
using PDAccumulator = Vallavan.Folder.Folded<
    System.Tuple<
        Vallavan.Syntax.Property,
        Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageLayout>,
        Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageActions>,
        System.Tuple<
            Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>,
            Vallavan.Syntax.ProcedureDeclaration,
            Vallavan.Syntax.EventDeclaration,
            System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>
        >,
        Vallavan.Syntax.Identifier,
        System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>
    >,
    Microsoft.FSharp.Core.Unit
>;
using PEDAccumulator = Vallavan.Folder.Folded<
    System.Tuple<
        Vallavan.Syntax.Property,
        Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>,
        Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionActions>,
        System.Tuple<
            Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>,
            Vallavan.Syntax.ProcedureDeclaration,
            Vallavan.Syntax.EventDeclaration,
            System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>
        >,
        Vallavan.Syntax.Identifier,
        System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>
    >,
    Microsoft.FSharp.Core.Unit
>;
using RDAccumulator = Vallavan.Folder.Folded<
    System.Tuple<
        Vallavan.Syntax.Property,
        Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.DataSet>,
        Microsoft.FSharp.Core.FSharpOption<System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageLayout>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageActions>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, Vallavan.Syntax.Identifier, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>,
        Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Rendering>,
        Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Labels>,
        System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>
    >,
    Microsoft.FSharp.Core.Unit
>;
using CAccumulator = Vallavan.Folder.Folded<
    System.Tuple<
        Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>,
        Vallavan.Syntax.ProcedureDeclaration,
        Vallavan.Syntax.EventDeclaration,
        System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>
    >,
    Microsoft.FSharp.Core.Unit
>;

namespace Vallavan.Semantics
{
    public static partial class FindUsages
    {
        /// <summary>
        /// Curried over five arguments in this order: a NodePath, a string, an ObjectReference, a
        /// PDeclarationAccumulator and an array of positions. The value returned is read solely
        /// from the accumulator's Result at the last stage, so callers get the same Unit whatever
        /// path, name or positions they pass.
        /// </summary>
        public static FSharpFunc<
            NodePath,
            FSharpFunc<
                string,
                FSharpFunc<ObjectReference, FSharpFunc<PDeclarationAccumulator, FSharpFunc<ImmutableArray<Position>, Unit>>>>>
            FindProperty = FSharpFunc<NodePath, FSharpFunc<string, FSharpFunc<ObjectReference, FSharpFunc<PDeclarationAccumulator, FSharpFunc<ImmutableArray<Position>, Unit>>>>>.FromConverter(ctx =>
            {
                // Applying the NodePath stage returns this closure; each nested FromConverter
                // captures the arguments seen so far, so a partially applied FindProperty can be
                // stored and later finished with different names.
                return FSharpFunc<string, FSharpFunc<ObjectReference, FSharpFunc<PDeclarationAccumulator, FSharpFunc<ImmutableArray<Position>, Unit>>>>.FromConverter(name =>
                {
                    // The parameter named type is the ObjectReference, the third curried argument,
                    // and it only passes control to the accumulator stage.
                    return FSharpFunc<ObjectReference, FSharpFunc<PDeclarationAccumulator, FSharpFunc<ImmutableArray<Position>, Unit>>>.FromConverter(type =>
                    {
                        // pebacc is a PDeclarationAccumulator: Property plus optional
                        // PageExtensionLayout, actions, views and analysis views, without the
                        // trailing variables/procedure/event/positions tuple that PEBAccumulator
                        // carries.
                        return FSharpFunc<PDeclarationAccumulator, FSharpFunc<ImmutableArray<Position>, Unit>>.FromConverter(pebacc =>
                            FSharpFunc<ImmutableArray<Position>, Unit>.FromConverter(p =>
                                pebacc.Result));
                    });
                });
            });

        /// <summary>
        /// Same pattern as FindProperty with an extra int right after the NodePath, six curried
        /// stages in all; its accumulator is the PEBAccumulator, whose tuple adds a sixth element
        /// holding variable declarations, a procedure declaration, an event declaration and
        /// positions.
        /// </summary>
        public static FSharpFunc<
            NodePath,
            FSharpFunc<
                int,
                FSharpFunc<
                    string,
                    FSharpFunc<ObjectReference, FSharpFunc<PEBAccumulator, FSharpFunc<ImmutableArray<Position>, Unit>>>>>>
            FindTableProperty = FSharpFunc<NodePath, FSharpFunc<int, FSharpFunc<string, FSharpFunc<ObjectReference, FSharpFunc<PEBAccumulator, FSharpFunc<ImmutableArray<Position>, Unit>>>>>>.FromConverter(ctx =>
            {
                // Example of the call order:
                // FindTableProperty.Invoke(path).Invoke(5).Invoke(name).Invoke(oref).Invoke(acc).Invoke(positions)
                // returns acc.Result, while stopping after Invoke(5) yields only the next
                // function.
                return FSharpFunc<int, FSharpFunc<string, FSharpFunc<ObjectReference, FSharpFunc<PEBAccumulator, FSharpFunc<ImmutableArray<Position>, Unit>>>>>.FromConverter(id =>
                {
                    // The string stage comes after the int, so swapping the two in a caller fails
                    // to type-check rather than mixing them up.
                    return FSharpFunc<string, FSharpFunc<ObjectReference, FSharpFunc<PEBAccumulator, FSharpFunc<ImmutableArray<Position>, Unit>>>>.FromConverter(name =>
                    {
                        // oref is captured for the remaining stages; no Result is produced until
                        // both the accumulator and positions arrive.
                        return FSharpFunc<ObjectReference, FSharpFunc<PEBAccumulator, FSharpFunc<ImmutableArray<Position>, Unit>>>.FromConverter(oref =>
                        {
                            // pebacc here is the PEBAccumulator alias, not the
                            // PDeclarationAccumulator used by FindProperty, so the two finders
                            // cannot be passed each other's folded tuples.
                            return FSharpFunc<PEBAccumulator, FSharpFunc<ImmutableArray<Position>, Unit>>.FromConverter(pebacc =>
                            {
                                // The final stage takes the positions array; an ImmutableArray is
                                // a struct, so this argument is never null, though it may be
                                // default or empty.
                                return FSharpFunc<ImmutableArray<Position>, Unit>.FromConverter(p =>
                                {
                                    // Result is read only here, once all six arguments are
                                    // present, so partially applying the earlier stages never
                                    // touches the accumulator.
                                    return pebacc.Result;
                                });
                            });
                        });
                    });
                });
            });

        /// <summary>
        /// Five curried stages: NodePath, int, string, RDAccumulator and positions; unlike the
        /// other two property finders there is no ObjectReference stage.
        /// </summary>
        public static FSharpFunc<
            NodePath,
            FSharpFunc<
                int,
                FSharpFunc<
                    string,
                    FSharpFunc<RDAccumulator, FSharpFunc<ImmutableArray<Position>, Unit>>>>>
            FindReportDataItemProperty = FSharpFunc<NodePath, FSharpFunc<int, FSharpFunc<string, FSharpFunc<RDAccumulator, FSharpFunc<ImmutableArray<Position>, Unit>>>>>.FromConverter(ctx =>
            {
                // The int is the second argument, matching FindTableProperty's order of path, then
                // number, then name.
                return FSharpFunc<int, FSharpFunc<string, FSharpFunc<RDAccumulator, FSharpFunc<ImmutableArray<Position>, Unit>>>>.FromConverter(id =>
                {
                    // name is captured here and carried into the accumulator stage.
                    return FSharpFunc<string, FSharpFunc<RDAccumulator, FSharpFunc<ImmutableArray<Position>, Unit>>>.FromConverter(name =>
                    {
                        // rbacc is an RDAccumulator: Property, optional DataSet, an optional
                        // nested page tuple with the same shape as PDAccumulator's, optional
                        // Rendering, optional Labels, and the variables/procedure/event/positions
                        // tuple.
                        return FSharpFunc<RDAccumulator, FSharpFunc<ImmutableArray<Position>, Unit>>.FromConverter(rbacc =>
                        {
                            // Last stage; supplying the positions array completes the application.
                            return FSharpFunc<ImmutableArray<Position>, Unit>.FromConverter(p =>
                            {
                                // As in the other property finders, the Unit returned comes from
                                // the accumulator's Result alone.
                                return rbacc.Result;
                            });
                        });
                    });
                });
            });

        /// <summary>
        /// Takes the NodePath, then five folded parts of a page extension as separate Folded&lt;T,
        /// Unit&gt; values rather than one tuple accumulator: the properties, then optional layout,
        /// actions, views and analysis views. Each optional stage gets an FSharpOption, and F#
        /// represents None as null, so those stages must accept null arguments.
        /// </summary>
        public static
        FSharpFunc<
            NodePath,
            FSharpFunc<
                Folded<Property, Unit>,
                FSharpFunc<FSharpOption<Folded<PageExtensionLayout, Unit>>,
                    FSharpFunc<FSharpOption<Folded<PageExtensionActions, Unit>>,
                        FSharpFunc<FSharpOption<Folded<Vallavan.Syntax.PageExtensionViews, Unit>>,
                            FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, Unit>>, Unit>>>>>>
            FindPageExtensionDeclarations = FSharpFunc<NodePath, FSharpFunc<Folded<Property, Unit>, FSharpFunc<FSharpOption<Folded<PageExtensionLayout, Unit>>, FSharpFunc<FSharpOption<Folded<PageExtensionActions, Unit>>, FSharpFunc<FSharpOption<Folded<Vallavan.Syntax.PageExtensionViews, Unit>>, FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, Unit>>, Unit>>>>>>.FromConverter(ctx =>
            {
                // pacc is the only non-optional folded part here and the one whose Result is read
                // at the end.
                return FSharpFunc<Folded<Property, Unit>, FSharpFunc<FSharpOption<Folded<PageExtensionLayout, Unit>>, FSharpFunc<FSharpOption<Folded<PageExtensionActions, Unit>>, FSharpFunc<FSharpOption<Folded<Vallavan.Syntax.PageExtensionViews, Unit>>, FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, Unit>>, Unit>>>>>.FromConverter(pacc =>
                {
                    // pelaccOpt may be null when the extension has no layout section.
                    return FSharpFunc<FSharpOption<Folded<PageExtensionLayout, Unit>>, FSharpFunc<FSharpOption<Folded<PageExtensionActions, Unit>>, FSharpFunc<FSharpOption<Folded<Vallavan.Syntax.PageExtensionViews, Unit>>, FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, Unit>>, Unit>>>>.FromConverter(pelaccOpt =>
                    {
                        // peaaccOpt is the optional folded actions section; it is captured but the
                        // final stage does not read it.
                        return FSharpFunc<FSharpOption<Folded<PageExtensionActions, Unit>>, FSharpFunc<FSharpOption<Folded<Vallavan.Syntax.PageExtensionViews, Unit>>, FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, Unit>>, Unit>>>.FromConverter(peaaccOpt =>
                        {
                            // pvaccOpt is typed with the fully qualified
                            // Vallavan.Syntax.PageExtensionViews, the same type the other
                            // signatures in this field name.
                            return FSharpFunc<FSharpOption<Folded<Vallavan.Syntax.PageExtensionViews, Unit>>, FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, Unit>>, Unit>>.FromConverter(pvaccOpt =>
                            {
                                // The analysis-views option is the last argument; only after it
                                // arrives does the function produce unit.
                                return FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, Unit>>, Unit>.FromConverter(avsaccOpt =>
                                {
                                    // pacc.Result is read and the value discarded through the
                                    // discard pattern before returning.
                                    _ = pacc.Result;
                                    // null is the F# unit value, so the callback ends with unit
                                    // whichever options were Some or None.
                                    return null;
                                });
                            });
                        });
                    });
                });
            });

        /// <summary>
        /// Seven curried stages: NodePath, folded properties, optional DataSet, optional
        /// PDAccumulator, optional Rendering, optional Labels and a CAccumulator. The final stage
        /// returns null, the unit value, without reading any Result.
        /// </summary>
        public static
        FSharpFunc<
            NodePath,
            FSharpFunc<
                Folded<Property, Unit>,
                FSharpFunc<FSharpOption<Folded<DataSet, Unit>>,
                    FSharpFunc<FSharpOption<PDAccumulator>,
                        FSharpFunc<FSharpOption<Folded<Rendering, Unit>>,
                            FSharpFunc<FSharpOption<Folded<Labels, Unit>>,
                                FSharpFunc<CAccumulator, Unit>>>>>>>
            FindReportDataItemDeclarations = FSharpFunc<NodePath, FSharpFunc<Folded<Property, Unit>, FSharpFunc<FSharpOption<Folded<DataSet, Unit>>, FSharpFunc<FSharpOption<PDAccumulator>, FSharpFunc<FSharpOption<Folded<Rendering, Unit>>, FSharpFunc<FSharpOption<Folded<Labels, Unit>>, FSharpFunc<CAccumulator, Unit>>>>>>>.FromConverter(ctx =>
            {
                // pacc holds the folded properties as a single Folded<Property, Unit>, not a
                // tuple.
                return FSharpFunc<Folded<Property, Unit>, FSharpFunc<FSharpOption<Folded<DataSet, Unit>>, FSharpFunc<FSharpOption<PDAccumulator>, FSharpFunc<FSharpOption<Folded<Rendering, Unit>>, FSharpFunc<FSharpOption<Folded<Labels, Unit>>, FSharpFunc<CAccumulator, Unit>>>>>>.FromConverter(pacc =>
                {
                    // dsacc is an optional folded DataSet; None arrives as null.
                    return FSharpFunc<FSharpOption<Folded<DataSet, Unit>>, FSharpFunc<FSharpOption<PDAccumulator>, FSharpFunc<FSharpOption<Folded<Rendering, Unit>>, FSharpFunc<FSharpOption<Folded<Labels, Unit>>, FSharpFunc<CAccumulator, Unit>>>>>.FromConverter(dsacc =>
                    {
                        // rpacc is an optional PDAccumulator: Property, optional PageLayout and
                        // PageActions, the members tuple, an Identifier and positions.
                        return FSharpFunc<FSharpOption<PDAccumulator>, FSharpFunc<FSharpOption<Folded<Rendering, Unit>>, FSharpFunc<FSharpOption<Folded<Labels, Unit>>, FSharpFunc<CAccumulator, Unit>>>>.FromConverter(rpacc =>
                        {
                            // reacc is the optional folded Rendering section.
                            return FSharpFunc<FSharpOption<Folded<Rendering, Unit>>, FSharpFunc<FSharpOption<Folded<Labels, Unit>>, FSharpFunc<CAccumulator, Unit>>>.FromConverter(reacc =>
                            {
                                // lsacc is the optional folded Labels section, the last optional
                                // argument before the members accumulator.
                                return FSharpFunc<FSharpOption<Folded<Labels, Unit>>, FSharpFunc<CAccumulator, Unit>>.FromConverter(lsacc =>
                                {
                                    // CAccumulator is the members tuple on its own: a list of
                                    // VariableDeclarations, a ProcedureDeclaration, an
                                    // EventDeclaration and positions.
                                    return FSharpFunc<CAccumulator, Unit>.FromConverter(cacc =>
                                    {
                                        // Returning null yields F# unit after all seven arguments
                                        // have been applied.
                                        return null;
                                    });
                                });
                            });
                        });
                    });
                });
            });

        /// <summary>
        /// Same seven-stage shape as FindReportDataItemDeclarations, except the third stage takes
        /// optional DataSetChanges and the fourth an optional PEDAccumulator, which carries
        /// PageExtensionLayout and PageExtensionActions where PDAccumulator has PageLayout and
        /// PageActions. Like that function, it returns unit without reading any Result.
        /// </summary>
        public static
        FSharpFunc<
            NodePath,
            FSharpFunc<Folded<Property, Unit>, FSharpFunc<FSharpOption<Folded<DataSetChanges, Unit>>, FSharpFunc<FSharpOption<PEDAccumulator>, FSharpFunc<FSharpOption<Folded<Rendering, Unit>>, FSharpFunc<FSharpOption<Folded<Labels, Unit>>, FSharpFunc<CAccumulator, Unit>>>>>>>
            FindPageDataSetChangesDeclarations =
            FSharpFunc<
                NodePath,
                FSharpFunc<Folded<Property, Unit>, FSharpFunc<FSharpOption<Folded<DataSetChanges, Unit>>, FSharpFunc<FSharpOption<PEDAccumulator>, FSharpFunc<FSharpOption<Folded<Rendering, Unit>>, FSharpFunc<FSharpOption<Folded<Labels, Unit>>, FSharpFunc<CAccumulator, Unit>>>>>>>.
                    FromConverter(ctx =>
                    {
                        // Written with expression-bodied lambdas instead of block bodies; each
                        // FromConverter still returns the next stage, and only the CAccumulator
                        // stage yields a value, null as unit.
                        return FSharpFunc<Folded<Property, Unit>, FSharpFunc<FSharpOption<Folded<DataSetChanges, Unit>>, FSharpFunc<FSharpOption<PEDAccumulator>, FSharpFunc<FSharpOption<Folded<Rendering, Unit>>, FSharpFunc<FSharpOption<Folded<Labels, Unit>>, FSharpFunc<CAccumulator, Unit>>>>>>.
                            FromConverter(pacc =>
                                FSharpFunc<FSharpOption<Folded<DataSetChanges, Unit>>, FSharpFunc<FSharpOption<PEDAccumulator>, FSharpFunc<FSharpOption<Folded<Rendering, Unit>>, FSharpFunc<FSharpOption<Folded<Labels, Unit>>, FSharpFunc<CAccumulator, Unit>>>>>.
                                    FromConverter(dscacc =>
                                        FSharpFunc<FSharpOption<PEDAccumulator>, FSharpFunc<FSharpOption<Folded<Rendering, Unit>>, FSharpFunc<FSharpOption<Folded<Labels, Unit>>, FSharpFunc<CAccumulator, Unit>>>>.
                                            FromConverter(rpacc =>
                                                FSharpFunc<FSharpOption<Folded<Rendering, Unit>>, FSharpFunc<FSharpOption<Folded<Labels, Unit>>, FSharpFunc<CAccumulator, Unit>>>.
                                                    FromConverter(reacc =>
                                                        FSharpFunc<FSharpOption<Folded<Labels, Unit>>, FSharpFunc<CAccumulator, Unit>>.
                                                            FromConverter(lsacc =>
                                                                FSharpFunc<CAccumulator, Unit>.FromConverter(cacc => null)
                                                            )
                                                    )
                                            )
                                    )
                            );
                    });
    }
}
