using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Folding {
    static internal partial class FoldClosures
    {
        [Serializable]
        internal sealed class PageResultProjector : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, int, string, Folded<Tuple<Vallavan.Syntax.Property, FSharpOption<DataSet>, FSharpOption<Tuple<Vallavan.Syntax.Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            public override IEnumerable<PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, int id, string name, Folded<Tuple<Vallavan.Syntax.Property, FSharpOption<DataSet>, FSharpOption<Tuple<Vallavan.Syntax.Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<PositionalNode>> rbacc, ImmutableArray<Position> p)
            {
                var i = rbacc.Result;
                return Helpers.PositionFolder.SpanningNodes(ctx, (IEnumerable<Position>)p, i);
            }
            internal static readonly PageResultProjector PageResultProjectorInstance = new PageResultProjector();
        }

        [Serializable]
        internal sealed class PageChangesBinder : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, int, string, Vallavan.Syntax.ObjectReference, Folded<Tuple<Vallavan.Syntax.Property, FSharpOption<DataSetChanges>, FSharpOption<Tuple<Vallavan.Syntax.Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<PositionalNode>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<PositionalNode>>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PageChangesBinder()
            {
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            public override FSharpFunc<ImmutableArray<Position>, IEnumerable<PositionalNode>> Invoke(Vallavan.Semantics.NodePath ctx, int id, string name, Vallavan.Syntax.ObjectReference oref, Folded<Tuple<Vallavan.Syntax.Property, FSharpOption<DataSetChanges>, FSharpOption<Tuple<Vallavan.Syntax.Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<PositionalNode>> rebacc)
            {
                return new PageChangesClosure(this, ctx, id, name, oref, rebacc);
            }
            internal static readonly PageChangesBinder PageChangesBinderInstance = new PageChangesBinder();
        }

        [Serializable]
        internal sealed class PageChangesClosure : FSharpFunc<ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public PageChangesBinder Owner;
            public Vallavan.Semantics.NodePath ctx;
            public int id;
            public string name;
            public Vallavan.Syntax.ObjectReference oref;
            public Folded<Tuple<Vallavan.Syntax.Property, FSharpOption<DataSetChanges>, FSharpOption<Tuple<Vallavan.Syntax.Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<PositionalNode>> rebacc;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PageChangesClosure(PageChangesBinder owner, Vallavan.Semantics.NodePath ctx, int id, string name, Vallavan.Syntax.ObjectReference oref, Folded<Tuple<Vallavan.Syntax.Property, FSharpOption<DataSetChanges>, FSharpOption<Tuple<Vallavan.Syntax.Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<PositionalNode>> rebacc)
            {
                this.Owner = owner;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.oref = oref;
                this.rebacc = rebacc;
            }

            public override IEnumerable<PositionalNode> Invoke(ImmutableArray<Position> p)
            {
                IEnumerable<PositionalNode> x;
                var ctx = this.ctx;
                var i = this.rebacc;
                x = i.Result;
                return Helpers.PositionFolder.SpanningNodes(ctx, (IEnumerable<Position>)p, x);
            }
        }

        [Serializable]
        internal sealed class FieldGroupsBinder : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, int, string, Folded<Tuple<Vallavan.Syntax.Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<PositionalNode>>, Folded<FSharpList<SystemField>, IEnumerable<PositionalNode>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<PositionalNode>>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FieldGroupsBinder()
            {
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            public override FSharpFunc<ImmutableArray<Position>, IEnumerable<PositionalNode>> Invoke(Vallavan.Semantics.NodePath ctx, int id, string name, Folded<Tuple<Vallavan.Syntax.Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<PositionalNode>> tbacc, Folded<FSharpList<SystemField>, IEnumerable<PositionalNode>> _sfsacc)
            {
                return new FieldGroupsClosure(this, ctx, id, name, tbacc, _sfsacc);
            }
            internal static readonly FieldGroupsBinder FieldGroupsBinderInstance = new FieldGroupsBinder();
        }

        [Serializable]
        internal sealed class FieldGroupsClosure : FSharpFunc<ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FieldGroupsBinder Owner;
            public Vallavan.Semantics.NodePath ctx;
            public int id;
            public string name;
            public Folded<Tuple<Vallavan.Syntax.Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<PositionalNode>> tbacc;
            public Folded<FSharpList<SystemField>, IEnumerable<PositionalNode>> FoldedSystemFields;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FieldGroupsClosure(FieldGroupsBinder owner, Vallavan.Semantics.NodePath ctx, int id, string name, Folded<Tuple<Vallavan.Syntax.Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<PositionalNode>> tbacc, Folded<FSharpList<SystemField>, IEnumerable<PositionalNode>> _sfsacc)
            {
                this.Owner = owner;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.tbacc = tbacc;
                this.FoldedSystemFields = _sfsacc;
            }

            public override IEnumerable<PositionalNode> Invoke(ImmutableArray<Position> p)
            {
                IEnumerable<PositionalNode> x;
                var ctx = this.ctx;
                var i = this.tbacc;
                x = i.Result;
                return Helpers.PositionFolder.SpanningNodes(ctx, (IEnumerable<Position>)p, x);
            }
        }

        [Serializable]
        internal sealed class ObjectRefBinder : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, int, string, Vallavan.Syntax.ObjectReference, Folded<Tuple<Vallavan.Syntax.Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<PositionalNode>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<PositionalNode>>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ObjectRefBinder()
            {
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            public override FSharpFunc<ImmutableArray<Position>, IEnumerable<PositionalNode>> Invoke(Vallavan.Semantics.NodePath ctx, int id, string name, Vallavan.Syntax.ObjectReference bid, Folded<Tuple<Vallavan.Syntax.Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<PositionalNode>> tbacc)
            {
                return new ObjectRefClosure(this, ctx, id, name, bid, tbacc);
            }
            internal static readonly ObjectRefBinder ObjectRefBinderInstance = new ObjectRefBinder();
        }

        [Serializable]
        internal sealed class ObjectRefClosure : FSharpFunc<ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public ObjectRefBinder Owner;
            public Vallavan.Semantics.NodePath ctx;
            public int id;
            public string name;
            public Vallavan.Syntax.ObjectReference Binding;
            public Folded<Tuple<Vallavan.Syntax.Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<PositionalNode>> tbacc;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ObjectRefClosure(ObjectRefBinder owner, Vallavan.Semantics.NodePath ctx, int id, string name, Vallavan.Syntax.ObjectReference bid, Folded<Tuple<Vallavan.Syntax.Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<PositionalNode>> tbacc)
            {
                this.Owner = owner;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.Binding = bid;
                this.tbacc = tbacc;
            }

            public override IEnumerable<PositionalNode> Invoke(ImmutableArray<Position> p)
            {
                IEnumerable<PositionalNode> x;
                var ctx = this.ctx;
                var i = this.tbacc;
                x = i.Result;
                return Helpers.PositionFolder.SpanningNodes(ctx, (IEnumerable<Position>)p, x);
            }
        }

        [Serializable]
        internal sealed class QueryResultProjector : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, int, string, Folded<Tuple<Vallavan.Syntax.Property, QueryElements, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal QueryResultProjector()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, int id, string name, Folded<Tuple<Vallavan.Syntax.Property, QueryElements, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<PositionalNode>> qbacc, ImmutableArray<Position> p)
            {
                var i = qbacc.Result;
                return Helpers.PositionFolder.SpanningNodes(ctx, (IEnumerable<Position>)p, i);
            }
            internal static readonly QueryResultProjector QueryResultProjectorInstance = new QueryResultProjector();
        }

        [Serializable]
        internal sealed class XmlPortResultProjector : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, int, string, Folded<Tuple<Vallavan.Syntax.Property, FSharpOption<XmlPortSchema>, FSharpOption<Tuple<Vallavan.Syntax.Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<PositionalNode>>, ImmutableArray<Position>, IEnumerable<PositionalNode>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal XmlPortResultProjector()
            {
            }

            public override IEnumerable<PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, int id, string name, Folded<Tuple<Vallavan.Syntax.Property, FSharpOption<XmlPortSchema>, FSharpOption<Tuple<Vallavan.Syntax.Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<PositionalNode>> xbacc, ImmutableArray<Position> p)
            {
                var i = xbacc.Result;
                return Helpers.PositionFolder.SpanningNodes(ctx, (IEnumerable<Position>)p, i);
            }
            internal static readonly XmlPortResultProjector XmlPortResultProjectorInstance = new XmlPortResultProjector();
        }
    }
}
