/*
 * Closures that search for usages of one target object. Each is handed parts of a syntax node: its
 * path, identifiers, object references and folded accessors. When a referenced object resolves to
 * the integer target symbol, the closure appends a link to a shared results list. Finders for
 * query data items, XML port table elements, fields and page controls record an
 * ExternalReferenceLink carrying the node path's declaration references. Page extension, table
 * extension and page customization finders instead record an ExternalObjectLink tagged Extends or
 * Customizes. Two-stage finders return a second closure from their first Invoke, and that closure
 * reads the shared values through its parent.
 */
namespace Vallavan.Semantics;

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Vallavan.Folder;
using Vallavan.Syntax;
using Vallavan.Workspace;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

public static partial class FindUsages
{
    internal sealed partial class bqy : OptimizedClosures.FSharpFunc<NodePath, Identifier, ObjectReference, Folded<QueryElement, Unit>, Folded<Property, Unit>, FSharpFunc<ImmutableArray<Position>, Unit>>
    {
        /// <summary>
        /// Applying the first five arguments only builds the second-stage closure and resolves
        /// nothing. The match runs when that closure is given the positions, using the ctx and
        /// tableRef captured here. The finder passes itself as parent, so the returned closure
        /// reads options, results and the target symbol through this instance.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        public override FSharpFunc<ImmutableArray<Position>, Unit> Invoke(NodePath ctx, Identifier id, ObjectReference tableRef, Folded<QueryElement, Unit> qeacc, Folded<Property, Unit> pacc)
        {
            return new FindUsages.QueryDataItemFinder(options, results, sourceObjectRef, targetSymbol, this, ctx, id, tableRef, qeacc, pacc);
        }
    }

    /// <summary>
    /// This is a closure for a single query data item. It is built by bqy and
    /// applied later to the item's positions. It holds the item's context so the match can run at
    /// that point.
    /// </summary>
    [System.Serializable]
    internal sealed class QueryDataItemFinder : FSharpFunc<ImmutableArray<Position>, Unit>
    {
        /// <summary>
        /// Carries the symbolIndex used to resolve object references and to look up declaration
        /// references. Invoke reads it from ParentFinder, not from this copy.
        /// </summary>
        public FindUsages.FindUsageOptions options;
        /// <summary>
        /// The list that matches are appended to. Invoke appends to the parent's list, so every
        /// second-stage closure built by the same parent writes into one list.
        /// </summary>
        public List<Link> results;
        /// <summary>
        /// The reference of the object whose code is being scanned. Every link recorded here names
        /// this object as the source.
        /// </summary>
        public QualifiedObjectReference sourceObjectRef;
        /// <summary>
        /// The symbol that resolved references are compared against with plain integer equality.
        /// </summary>
        public int targetSymbol;
        /// <summary>
        /// The finder that built this closure, hidden from the debugger's variable view. Invoke
        /// takes options, results, sourceObjectRef and targetSymbol from it.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FindUsages.bqy ParentFinder;
        /// <summary>
        /// Supplies the containing object's symbol used as the resolution context, and the
        /// declaration references stored in the link.
        /// </summary>
        public NodePath ctx;
        /// <summary>
        /// Identifies the query data item inside the recorded link.
        /// </summary>
        public Identifier id;
        /// <summary>
        /// The object reference whose resolved symbol decides whether this item is a usage of the
        /// target.
        /// </summary>
        public ObjectReference tableRef;
        public Folded<QueryElement, Unit> QueryElementAccessor;
        public Folded<Property, Unit> pacc;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal QueryDataItemFinder(FindUsages.FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, int targetSymbol, FindUsages.bqy parent, NodePath ctx, Identifier id, ObjectReference tableRef, Folded<QueryElement, Unit> qeacc, Folded<Property, Unit> pacc)
        {
            this.options = options;
            this.results = results;
            this.sourceObjectRef = sourceObjectRef;
            this.targetSymbol = targetSymbol;
            ParentFinder = parent;
            this.ctx = ctx;
            this.id = id;
            this.tableRef = tableRef;
            this.QueryElementAccessor = qeacc;
            this.pacc = pacc;
        }

        /// <summary>
        /// Resolves tableRef with ctx.ObjectSymbol as context and records one link when the result
        /// equals the parent's target symbol. Otherwise it does nothing.
        /// </summary>
        public override Unit Invoke(ImmutableArray<Position> positions)
        {
            FindUsages.bqy parent = ParentFinder;
            var symbol = parent.options.symbolIndex.TryObjectSymbol(ctx.ObjectSymbol, tableRef);
            // Both a failed resolution (IsSome false) and a different symbol skip the append. For
            // example, with targetSymbol 42, a reference resolving to 42 adds one link, while one
            // resolving to 7 or to nothing adds none. Each matching call appends again without
            // checking for an existing entry.
            if (symbol.IsSome && symbol.Item == parent.targetSymbol)
            {
                Link link = Link.NewQueryDataItemLink(id);
                // LinkInfo.Create is given the source object and the member link, with null for
                // its last two arguments. The result is then used as a template for the stored
                // value.
                LinkInfo info = LinkInfo.Create(parent.sourceObjectRef, link, null, null);
                // The stored LinkInfo copies every component of info except the third. That
                // component is replaced by ctx's declaration references looked up in the symbol
                // index, and the whole is wrapped as an ExternalReferenceLink.
                parent.results.Add(
                  Link.NewExternalReferenceLink(
                    new LinkInfo(
                      info.cng,
                      info.cnh,
                      ctx.DeclarationReferences(parent.options.symbolIndex),
                      info.cnj,
                      info.cnk,
                      info.cnl,
                      info.cnm,
                      info.cnn,
                      info.cno
                    )
                  )
                );
                // Both paths return null, which is how F# unit is represented. The only effect of
                // a call is the possible append to results.
                return null;
            }
            return null;
        }
    }

    /// <summary>
    /// Matches an XML port table element in a single step. All five arguments arrive together, so
    /// no second-stage closure is built, and its own captured fields are read directly.
    /// </summary>
    [System.Serializable]
    internal sealed class XmlPortFinder : OptimizedClosures.FSharpFunc<NodePath, Identifier, ObjectReference, Folded<XmlPortNode, Unit>, Folded<Property, Unit>, Unit>
    {
        public FindUsages.FindUsageOptions options;
        public List<Link> results;
        public QualifiedObjectReference sourceObjectRef;
        public int targetSymbol;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal XmlPortFinder(FindUsages.FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, int targetSymbol)
        {
            this.options = options;
            this.results = results;
            this.sourceObjectRef = sourceObjectRef;
            this.targetSymbol = targetSymbol;
        }

        public override Unit Invoke(NodePath ctx, Identifier id, ObjectReference tableRef, Folded<XmlPortNode, Unit> nacc, Folded<Property, Unit> pacc)
        {
            // The table reference is resolved with the containing object's symbol as context, the
            // same way as for query data items.
            var symbol = options.symbolIndex.TryObjectSymbol(ctx.ObjectSymbol, tableRef);
            if (symbol.IsSome && symbol.Item == targetSymbol)
            {
                // The element is recorded by its identifier. The surrounding LinkInfo is rebuilt
                // with the node's declaration references, as in the query data item case.
                Link link = Link.NewXmlPortTableElementLink(id);
                LinkInfo info = LinkInfo.Create(sourceObjectRef, link, null, null);
                results.Add(
                  Link.NewExternalReferenceLink(
                    new LinkInfo(
                      info.cng,
                      info.cnh,
                      ctx.DeclarationReferences(options.symbolIndex),
                      info.cnj,
                      info.cnk,
                      info.cnl,
                      info.cnm,
                      info.cnn,
                      info.cno
                    )
                  )
                );
                return null;
            }
            return null;
        }
    }

    /// <summary>
    /// Matches a field whose declared type refers to an object. The field arrives as a tuple whose
    /// second item is the name and third is the type definition. Positions are the fifth argument,
    /// so the match runs in one call.
    /// </summary>
    [System.Serializable]
    internal sealed class FieldFinder : OptimizedClosures.FSharpFunc<NodePath, Tuple<int, Identifier, TypeDefinition>, Folded<TypeDefinition, Unit>, Folded<Property, Unit>, ImmutableArray<Position>, Unit>
    {
        public FindUsages.FindUsageOptions options;
        public List<Link> results;
        public QualifiedObjectReference sourceObjectRef;
        public int targetSymbol;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal FieldFinder(FindUsages.FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, int targetSymbol)
        {
            this.options = options;
            this.results = results;
            this.sourceObjectRef = sourceObjectRef;
            this.targetSymbol = targetSymbol;
        }

        public override Unit Invoke(NodePath ctx, Tuple<int, Identifier, TypeDefinition> field, Folded<TypeDefinition, Unit> tdacc, Folded<Property, Unit> pacc, ImmutableArray<Position> p)
        {
            TypeDefinition typeDefinition = field.Item3;
            Identifier fieldName = field.Item2;
            // Returns an F# option; None is represented as null in .NET, so the null check tests
            // whether the type refers to an object at all.
            FSharpOption<ObjectReference> tableReference = Vallavan.Syntax.Extensions.TryGetObjectReference(typeDefinition);
            // Fields whose type carries no object reference return without resolving anything or
            // adding a link.
            if (tableReference != null)
            {
                ObjectReference reference = tableReference.Value;
                // Only the object reference taken from the field's type is compared; the field
                // name plays no part in the match.
                var symbol = options.symbolIndex.TryObjectSymbol(ctx.ObjectSymbol, reference);
                if (symbol.IsSome && symbol.Item == targetSymbol)
                {
                    // The link names the field, so a usage is reported per field, not once per
                    // object.
                    Link link = Link.NewFieldLink(fieldName);
                    LinkInfo info = LinkInfo.Create(sourceObjectRef, link, null, null);
                    results.Add(
                      Link.NewExternalReferenceLink(
                        new LinkInfo(
                          info.cng,
                          info.cnh,
                          ctx.DeclarationReferences(options.symbolIndex),
                          info.cnj,
                          info.cnk,
                          info.cnl,
                          info.cnm,
                          info.cnn,
                          info.cno
                        )
                      )
                    );
                    return null;
                }
                return null;
            }
            return null;
        }
    }

    /// <summary>
    /// Matches a page control that refers to a page. It takes four arguments and builds no second
    /// stage.
    /// </summary>
    [System.Serializable]
    internal sealed class PageControlFinder : OptimizedClosures.FSharpFunc<NodePath, Identifier, ObjectReference, Folded<Property, Unit>, Unit>
    {
        public FindUsages.FindUsageOptions options;
        public List<Link> results;
        public QualifiedObjectReference sourceObjectRef;
        public int targetSymbol;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal PageControlFinder(FindUsages.FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, int targetSymbol)
        {
            this.options = options;
            this.results = results;
            this.sourceObjectRef = sourceObjectRef;
            this.targetSymbol = targetSymbol;
        }

        public override Unit Invoke(NodePath ctx, Identifier pid, ObjectReference pageRef, Folded<Property, Unit> pacc)
        {
            // The page reference is resolved in the context of the object that contains the
            // control.
            var symbol = options.symbolIndex.TryObjectSymbol(ctx.ObjectSymbol, pageRef);
            if (symbol.IsSome && symbol.Item == targetSymbol)
            {
                // The second component of the page control link is left as ValueNone. Only the
                // control identifier pid is recorded.
                Link link = Link.NewPageControlLink(pid, FSharpValueOption<Identifier>.ValueNone);
                LinkInfo info = LinkInfo.Create(sourceObjectRef, link, null, null);
                results.Add(
                  Link.NewExternalReferenceLink(
                    new LinkInfo(
                      info.cng,
                      info.cnh,
                      ctx.DeclarationReferences(options.symbolIndex),
                      info.cnj,
                      info.cnk,
                      info.cnl,
                      info.cnm,
                      info.cnn,
                      info.cno
                    )
                  )
                );
                return null;
            }
            return null;
        }
    }

    /// <summary>
    /// First stage of matching a page extension against its base page. It captures the extension's
    /// id, name, base page reference and folded body, and returns a closure that runs the match
    /// when positions are supplied.
    /// </summary>
    [System.Serializable]
    internal sealed class PageExtensionFinder : OptimizedClosures.FSharpFunc<NodePath, int, string, ObjectReference, Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<Vallavan.Syntax.PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, Unit>, FSharpFunc<ImmutableArray<Position>, Unit>>
    {
        public FindUsages.FindUsageOptions options;
        public List<Link> results;
        public QualifiedObjectReference sourceObjectRef;
        public int targetSymbol;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal PageExtensionFinder(FindUsages.FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, int targetSymbol)
        {
            this.options = options;
            this.results = results;
            this.sourceObjectRef = sourceObjectRef;
            this.targetSymbol = targetSymbol;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public override FSharpFunc<ImmutableArray<Position>, Unit> Invoke(NodePath ctx, int id, string name, ObjectReference basePageOref, Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<Vallavan.Syntax.PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, Unit> pebacc)
        {
            // The closure receives this finder as parent and reads the shared values through it.
            return new FindUsages.PageExtensionExtendsFinder(options, results, sourceObjectRef, targetSymbol, this, ctx, id, name, basePageOref, pebacc);
        }
    }

    /// <summary>
    /// Second stage for a page extension. The positions argument is not used in the comparison,
    /// which depends only on basePageOref.
    /// </summary>
    [System.Serializable]
    internal sealed class PageExtensionExtendsFinder : FSharpFunc<ImmutableArray<Position>, Unit>
    {
        public FindUsages.FindUsageOptions options;
        public List<Link> results;
        public QualifiedObjectReference sourceObjectRef;
        public int targetSymbol;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FindUsages.PageExtensionFinder ParentFinder;
        public NodePath ctx;
        public int id;
        public string name;
        public ObjectReference basePageOref;
        public Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<Vallavan.Syntax.PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, Unit> pebacc;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal PageExtensionExtendsFinder(FindUsages.FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, int targetSymbol, FindUsages.PageExtensionFinder parent, NodePath ctx, int id, string name, ObjectReference basePageOref, Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<Vallavan.Syntax.PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, Unit> pebacc)
        {
            this.options = options;
            this.results = results;
            this.sourceObjectRef = sourceObjectRef;
            this.targetSymbol = targetSymbol;
            ParentFinder = parent;
            this.ctx = ctx;
            this.id = id;
            this.name = name;
            this.basePageOref = basePageOref;
            this.pebacc = pebacc;
        }

        public override Unit Invoke(ImmutableArray<Position> p)
        {
            FindUsages.PageExtensionFinder parent = ParentFinder;
            // The base page reference is resolved with the extension's own object symbol as
            // context.
            var symbol = parent.options.symbolIndex.TryObjectSymbol(ctx.ObjectSymbol, basePageOref);
            if (symbol.IsSome && symbol.Item == parent.targetSymbol)
            {
                // Records the whole source object, not a member, as an ExternalObjectLink tagged
                // Extends. No LinkInfo or declaration references are built for this kind of link.
                parent.results.Add(Link.NewExternalObjectLink(parent.sourceObjectRef, FSharpValueOption<ObjectUsageMetadata>.NewValueSome(ObjectUsageMetadata.Extends)));
                return null;
            }
            return null;
        }
    }

    /// <summary>
    /// Matches a page customization against the page it customizes in a single call, with positions
    /// as the fifth argument.
    /// </summary>
    [System.Serializable]
    internal sealed class PageCustomizationFinder : OptimizedClosures.FSharpFunc<NodePath, string, ObjectReference, Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<Vallavan.Syntax.PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>>, Unit>, ImmutableArray<Position>, Unit>
    {
        public FindUsages.FindUsageOptions options;
        public List<Link> results;
        public QualifiedObjectReference sourceObjectRef;
        public int targetSymbol;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal PageCustomizationFinder(FindUsages.FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, int targetSymbol)
        {
            this.options = options;
            this.results = results;
            this.sourceObjectRef = sourceObjectRef;
            this.targetSymbol = targetSymbol;
        }

        public override Unit Invoke(NodePath ctx, string name, ObjectReference basePageOref, Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<Vallavan.Syntax.PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>>, Unit> pebacc, ImmutableArray<Position> p)
        {
            // Resolution and comparison follow the same rule as the extension finders. A missing
            // or different symbol adds nothing.
            var symbol = options.symbolIndex.TryObjectSymbol(ctx.ObjectSymbol, basePageOref);
            if (symbol.IsSome && symbol.Item == targetSymbol)
            {
                // Uses the Customizes tag, which lets callers tell customizations apart from
                // extensions of the same page.
                results.Add(Link.NewExternalObjectLink(sourceObjectRef, FSharpValueOption<ObjectUsageMetadata>.NewValueSome(ObjectUsageMetadata.Customizes)));
                return null;
            }
            return null;
        }
    }

    /// <summary>
    /// First stage of matching a table extension against its base table. It returns a closure over
    /// the extension's id, name, base table reference and folded body.
    /// </summary>
    [System.Serializable]
    internal sealed class TableExtensionFinder : OptimizedClosures.FSharpFunc<NodePath, int, string, ObjectReference, Folded<Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, Unit>, FSharpFunc<ImmutableArray<Position>, Unit>>
    {
        public FindUsages.FindUsageOptions options;
        public List<Link> results;
        public QualifiedObjectReference sourceObjectRef;
        public int targetSymbol;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal TableExtensionFinder(FindUsages.FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, int targetSymbol)
        {
            this.options = options;
            this.results = results;
            this.sourceObjectRef = sourceObjectRef;
            this.targetSymbol = targetSymbol;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public override FSharpFunc<ImmutableArray<Position>, Unit> Invoke(NodePath ctx, int id, string name, ObjectReference baseTableOref, Folded<Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, Unit> tbacc)
        {
            // Like the page extension finder, it passes itself as parent so the second stage reads
            // the shared values through it.
            return new FindUsages.TableExtensionExtendsFinder(options, results, sourceObjectRef, targetSymbol, this, ctx, id, name, baseTableOref, tbacc);
        }
    }

    /// <summary>
    /// Second stage for a table extension. It mirrors the page extension closure but resolves
    /// baseTableOref.
    /// </summary>
    [System.Serializable]
    internal sealed class TableExtensionExtendsFinder : FSharpFunc<ImmutableArray<Position>, Unit>
    {
        public FindUsages.FindUsageOptions options;
        public List<Link> results;
        public QualifiedObjectReference sourceObjectRef;
        public int targetSymbol;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FindUsages.TableExtensionFinder ParentFinder;
        public NodePath ctx;
        public int id;
        public string name;
        public ObjectReference baseTableOref;
        public Folded<Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, Unit> tbacc;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal TableExtensionExtendsFinder(FindUsages.FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, int targetSymbol, FindUsages.TableExtensionFinder parent, NodePath ctx, int id, string name, ObjectReference baseTableOref, Folded<Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, Unit> tbacc)
        {
            this.options = options;
            this.results = results;
            this.sourceObjectRef = sourceObjectRef;
            this.targetSymbol = targetSymbol;
            ParentFinder = parent;
            this.ctx = ctx;
            this.id = id;
            this.name = name;
            this.baseTableOref = baseTableOref;
            this.tbacc = tbacc;
        }

        public override Unit Invoke(ImmutableArray<Position> p)
        {
            FindUsages.TableExtensionFinder parent = ParentFinder;
            // The base table reference is resolved with the extension's object symbol as context
            // and compared with the parent's target symbol.
            var symbol = parent.options.symbolIndex.TryObjectSymbol(ctx.ObjectSymbol, baseTableOref);
            if (symbol.IsSome && symbol.Item == parent.targetSymbol)
            {
                // Records the source object as extending the target, with the same Extends tag
                // used for page extensions.
                parent.results.Add(Link.NewExternalObjectLink(parent.sourceObjectRef, FSharpValueOption<ObjectUsageMetadata>.NewValueSome(ObjectUsageMetadata.Extends)));
                return null;
            }
            return null;
        }
    }

    [System.Serializable]
    internal sealed partial class EnumFinder : OptimizedClosures.FSharpFunc<NodePath, int, string, FSharpList<ObjectReference>, Folded<Tuple<Property, EnumValue>, Unit>, FSharpFunc<ImmutableArray<Position>, Unit>>
    {
        /// <summary>
        /// Holds the same four values as the other finders. Its declared base type takes a list of
        /// object references and returns a closure over positions, like the two-stage extension
        /// finders.
        /// </summary>
        public FindUsages.FindUsageOptions options;
        public List<Link> results;
        public QualifiedObjectReference sourceObjectRef;
        public int targetSymbol;

        /// <summary>
        /// Stores the options, results list, source object reference and target symbol for use when
        /// the closure is applied.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal EnumFinder(FindUsages.FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, int targetSymbol)
        {
            this.options = options;
            this.results = results;
            this.sourceObjectRef = sourceObjectRef;
            this.targetSymbol = targetSymbol;
        }
    }
}
