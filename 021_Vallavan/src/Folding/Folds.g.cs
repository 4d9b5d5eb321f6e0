namespace Folding
{
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Core;
  using System;
  using System.Collections.Generic;
  using System.Collections.Immutable;
  using System.Diagnostics;
  using Vallavan.Folder;
  using Vallavan.Semantics;
  using Vallavan.Syntax;

  internal static partial class PositionalFoldClosures
  {
		    internal sealed partial class awy : OptimizedClosures.FSharpFunc<NodePath, Folded<Vallavan.Syntax.Field, IEnumerable<Vallavan.Semantics.PositionalNode>>, Folded<Vallavan.Syntax.Field, IEnumerable<Vallavan.Semantics.PositionalNode>>, IEnumerable<Vallavan.Semantics.PositionalNode>>
		    {
		      public override IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Folded<Vallavan.Syntax.Field, IEnumerable<Vallavan.Semantics.PositionalNode>> f1acc, Folded<Vallavan.Syntax.Field, IEnumerable<Vallavan.Semantics.PositionalNode>> f2acc) => SeqModule.Append(f1acc.Result, f2acc.Result);

        internal static readonly awy dsi = new awy();
      }

		    [Serializable]
		    internal sealed class awz : OptimizedClosures.FSharpFunc<NodePath, Tuple<int, Identifier, TypeDefinition>, Folded<Vallavan.Syntax.TypeDefinition, IEnumerable<Vallavan.Semantics.PositionalNode>>, Folded<Vallavan.Syntax.Property, IEnumerable<Vallavan.Semantics.PositionalNode>>, ImmutableArray<Position>, IEnumerable<Vallavan.Semantics.PositionalNode>>
		    {
		      [DebuggerNonUserCode]
		      internal awz()
		      {
		      }

		      public override IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Tuple<int, Identifier, TypeDefinition> fh, Folded<Vallavan.Syntax.TypeDefinition, IEnumerable<Vallavan.Semantics.PositionalNode>> tdacc, Folded<Vallavan.Syntax.Property, IEnumerable<Vallavan.Semantics.PositionalNode>> pacc, ImmutableArray<Position> p) => SeqModule.Append(tdacc.Result, pacc.Result);

        internal static readonly awz dsj = new awz();
      }

		    [Serializable]
		    internal sealed class axa : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Syntax.SystemField, IEnumerable<Vallavan.Semantics.PositionalNode>>
		    {
		      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		      public IEnumerable<Vallavan.Semantics.PositionalNode> initial;
		      [DebuggerNonUserCode]
		      internal axa(IEnumerable<Vallavan.Semantics.PositionalNode> initial)
		        : base()
		      {
		        this.initial=initial;
		      }

		      public override IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.SystemField sf) => initial;
		    }

		    [Serializable]
		    internal sealed class axb : OptimizedClosures.FSharpFunc<NodePath, Folded<Vallavan.Syntax.SystemField, IEnumerable<Vallavan.Semantics.PositionalNode>>, Folded<FSharpList<Vallavan.Syntax.SystemField>, IEnumerable<Vallavan.Semantics.PositionalNode>>, IEnumerable<Vallavan.Semantics.PositionalNode>>
		    {
		      [DebuggerNonUserCode]
		      internal axb()
		      {
		      }

		      public override IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Folded<Vallavan.Syntax.SystemField, IEnumerable<Vallavan.Semantics.PositionalNode>> sfacc, Folded<FSharpList<Vallavan.Syntax.SystemField>, IEnumerable<Vallavan.Semantics.PositionalNode>> sfsacc) => SeqModule.Append(sfacc.Result, sfsacc.Result);

        internal static readonly axb dsk = new axb();
      }

		    [Serializable]
		    internal sealed class axc : OptimizedClosures.FSharpFunc<NodePath, Folded<Vallavan.Syntax.Identifier, IEnumerable<Vallavan.Semantics.PositionalNode>>, Folded<Vallavan.Syntax.Property, IEnumerable<Vallavan.Semantics.PositionalNode>>, ImmutableArray<Position>, IEnumerable<Vallavan.Semantics.PositionalNode>>
		    {
		      [DebuggerNonUserCode]
		      internal axc()
		      {
		      }

		      public override IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Folded<Vallavan.Syntax.Identifier, IEnumerable<Vallavan.Semantics.PositionalNode>> idacc, Folded<Vallavan.Syntax.Property, IEnumerable<Vallavan.Semantics.PositionalNode>> pacc, ImmutableArray<Position> p) => SeqModule.Append(idacc.Result, pacc.Result);

        internal static readonly axc dsl = new axc();
      }

		    [Serializable]
		    internal sealed class axd : OptimizedClosures.FSharpFunc<NodePath, Folded<Vallavan.Syntax.Field, IEnumerable<Vallavan.Semantics.PositionalNode>>, ImmutableArray<Position>, IEnumerable<Vallavan.Semantics.PositionalNode>>
		    {
		      [DebuggerNonUserCode]
		      internal axd()
		      {
		      }

		      public override IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Folded<Vallavan.Syntax.Field, IEnumerable<Vallavan.Semantics.PositionalNode>> facc, ImmutableArray<Position> p) => facc.Result;

        internal static readonly axd dsm = new axd();
      }

		    [Serializable]
		    internal sealed class axe : FSharpFunc<NodePath, IEnumerable<Vallavan.Semantics.PositionalNode>>
		    {
		      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		      public IEnumerable<Vallavan.Semantics.PositionalNode> initial;
		      [DebuggerNonUserCode]
		      internal axe(IEnumerable<Vallavan.Semantics.PositionalNode> initial)
		        : base()
		      {
		        this.initial=initial;
		      }

		      public override IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx) => initial;
		    }

		    [Serializable]
		    internal sealed class axf : OptimizedClosures.FSharpFunc<NodePath, Folded<FieldGroup, IEnumerable<Vallavan.Semantics.PositionalNode>>, Folded<FieldGroup, IEnumerable<Vallavan.Semantics.PositionalNode>>, IEnumerable<Vallavan.Semantics.PositionalNode>>
		    {
		      [DebuggerNonUserCode]
		      internal axf()
		      {
		      }

		      public override IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Folded<FieldGroup, IEnumerable<Vallavan.Semantics.PositionalNode>> fg1acc, Folded<FieldGroup, IEnumerable<Vallavan.Semantics.PositionalNode>> fg2acc) => SeqModule.Append(fg1acc.Result, fg2acc.Result);

        internal static readonly axf dsn = new axf();
      }

		    [Serializable]
		    internal sealed class axg : OptimizedClosures.FSharpFunc<NodePath, FSharpOption<Int32>, Identifier, Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<Vallavan.Semantics.PositionalNode>>, Folded<Vallavan.Syntax.Property, IEnumerable<Vallavan.Semantics.PositionalNode>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<Vallavan.Semantics.PositionalNode>>>
		    {
		      [DebuggerNonUserCode]
		      internal axg()
		      {
		      }

		      [DebuggerNonUserCode]
		      public override FSharpFunc<ImmutableArray<Position>, IEnumerable<Vallavan.Semantics.PositionalNode>> Invoke(Vallavan.Semantics.NodePath ctx, FSharpOption<int> no, Vallavan.Syntax.Identifier id, Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<Vallavan.Semantics.PositionalNode>> fieldsacc, Folded<Vallavan.Syntax.Property, IEnumerable<Vallavan.Semantics.PositionalNode>> pacc) => new axh(this, ctx, no, id, fieldsacc, pacc);

        internal static readonly axg dso = new axg();
      }

		    [Serializable]
		    internal sealed class axh : FSharpFunc<ImmutableArray<Position>, IEnumerable<Vallavan.Semantics.PositionalNode>>
		    {
		      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		      public axg parent;
		      public Vallavan.Semantics.NodePath ctx;
		      public FSharpOption<int> no;
		      public Vallavan.Syntax.Identifier id;
		      public Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<Vallavan.Semantics.PositionalNode>> fieldsacc;
		      public Folded<Vallavan.Syntax.Property, IEnumerable<Vallavan.Semantics.PositionalNode>> pacc;
		      [DebuggerNonUserCode]
		      internal axh(axg a, Vallavan.Semantics.NodePath ctx, FSharpOption<int> no, Vallavan.Syntax.Identifier id, Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<Vallavan.Semantics.PositionalNode>> fieldsacc, Folded<Vallavan.Syntax.Property, IEnumerable<Vallavan.Semantics.PositionalNode>> pacc)
		        : base()
		      {
		        parent=a;
		        this.ctx=ctx;
		        this.no=no;
		        this.id=id;
		        this.fieldsacc=fieldsacc;
		        this.pacc=pacc;
		      }

		      public override IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(ImmutableArray<Position> p) => SeqModule.Append(fieldsacc.Result, pacc.Result);
		    }

		    [Serializable]
		    internal sealed class axi : OptimizedClosures.FSharpFunc<NodePath, Folded<Vallavan.Syntax.Identifier, IEnumerable<Vallavan.Semantics.PositionalNode>>, FieldGroupModification, Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<Vallavan.Semantics.PositionalNode>>, Folded<Vallavan.Syntax.Property, IEnumerable<Vallavan.Semantics.PositionalNode>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<Vallavan.Semantics.PositionalNode>>>
		    {
		      [DebuggerNonUserCode]
		      internal axi()
		      {
		      }

		      [DebuggerNonUserCode]
		      public override FSharpFunc<ImmutableArray<Position>, IEnumerable<Vallavan.Semantics.PositionalNode>> Invoke(Vallavan.Semantics.NodePath ctx, Folded<Vallavan.Syntax.Identifier, IEnumerable<Vallavan.Semantics.PositionalNode>> aidacc, Vallavan.Syntax.FieldGroupModification fgm, Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<Vallavan.Semantics.PositionalNode>> fieldsacc, Folded<Vallavan.Syntax.Property, IEnumerable<Vallavan.Semantics.PositionalNode>> pacc) => new axj(this, ctx, aidacc, fgm, fieldsacc, pacc);

        internal static readonly axi dsq = new axi();
      }

		    [Serializable]
		    internal sealed class axj : FSharpFunc<ImmutableArray<Position>, IEnumerable<Vallavan.Semantics.PositionalNode>>
		    {
		      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		      public axi parent;
		      public Vallavan.Semantics.NodePath ctx;
		      public Folded<Vallavan.Syntax.Identifier, IEnumerable<Vallavan.Semantics.PositionalNode>> aidacc;
		      public Vallavan.Syntax.FieldGroupModification fgm;
		      public Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<Vallavan.Semantics.PositionalNode>> fieldsacc;
		      public Folded<Vallavan.Syntax.Property, IEnumerable<Vallavan.Semantics.PositionalNode>> pacc;
		      [DebuggerNonUserCode]
		      internal axj(axi a, Vallavan.Semantics.NodePath ctx, Folded<Vallavan.Syntax.Identifier, IEnumerable<Vallavan.Semantics.PositionalNode>> aidacc, Vallavan.Syntax.FieldGroupModification fgm, Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<Vallavan.Semantics.PositionalNode>> fieldsacc, Folded<Vallavan.Syntax.Property, IEnumerable<Vallavan.Semantics.PositionalNode>> pacc)
		        : base()
		      {
		        parent=a;
		        this.ctx=ctx;
		        this.aidacc=aidacc;
		        this.fgm=fgm;
		        this.fieldsacc=fieldsacc;
		        this.pacc=pacc;
		      }

		      public override IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(ImmutableArray<Position> p) => SeqModule.Append(SeqModule.Append(aidacc.Result, fieldsacc.Result), pacc.Result);
		    }

		    [Serializable]
		    internal sealed class axk : OptimizedClosures.FSharpFunc<NodePath, Folded<Vallavan.Syntax.FieldGroup, IEnumerable<Vallavan.Semantics.PositionalNode>>, ImmutableArray<Position>, IEnumerable<Vallavan.Semantics.PositionalNode>>
		    {
		      [DebuggerNonUserCode]
		      internal axk()
		      {
		      }

		      public override IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Folded<Vallavan.Syntax.FieldGroup, IEnumerable<Vallavan.Semantics.PositionalNode>> fgacc, ImmutableArray<Position> p) => fgacc.Result;

        internal static readonly axk dss = new axk();
      }

		    [Serializable]
		    internal sealed class axl : OptimizedClosures.FSharpFunc<NodePath, Folded<QueryElement, IEnumerable<Vallavan.Semantics.PositionalNode>>, ImmutableArray<Position>, IEnumerable<Vallavan.Semantics.PositionalNode>>
		    {
		      [DebuggerNonUserCode]
		      internal axl()
		      {
		      }

		      public override IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Folded<QueryElement, IEnumerable<Vallavan.Semantics.PositionalNode>> eacc, ImmutableArray<Position> p) => eacc.Result;

        internal static readonly axl dst = new axl();
      }

		    [Serializable]
		    internal sealed class axm : FSharpFunc<NodePath, IEnumerable<Vallavan.Semantics.PositionalNode>>
		    {
		      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		      public IEnumerable<Vallavan.Semantics.PositionalNode> initial;
		      [DebuggerNonUserCode]
		      internal axm(IEnumerable<Vallavan.Semantics.PositionalNode> initial)
		        : base()
		      {
		        this.initial=initial;
		      }

		      public override IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx) => initial;
		    }

		    [Serializable]
		    internal sealed class axn : OptimizedClosures.FSharpFunc<NodePath, Folded<QueryElement, IEnumerable<Vallavan.Semantics.PositionalNode>>, Folded<QueryElement, IEnumerable<Vallavan.Semantics.PositionalNode>>, IEnumerable<Vallavan.Semantics.PositionalNode>>
		    {
		      [DebuggerNonUserCode]
		      internal axn()
		      {
		      }

		      public override IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Folded<QueryElement, IEnumerable<Vallavan.Semantics.PositionalNode>> e1acc, Folded<QueryElement, IEnumerable<Vallavan.Semantics.PositionalNode>> e2acc) => SeqModule.Append(e1acc.Result, e2acc.Result);

        internal static readonly axn dsu = new axn();
      }

		    [Serializable]
		    internal sealed class axo : OptimizedClosures.FSharpFunc<NodePath, Folded<AbstractQueryElement, IEnumerable<Vallavan.Semantics.PositionalNode>>, ImmutableArray<Position>, IEnumerable<Vallavan.Semantics.PositionalNode>>
		    {
		      [DebuggerNonUserCode]
		      internal axo()
		      {
		      }

		      public override IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Folded<AbstractQueryElement, IEnumerable<Vallavan.Semantics.PositionalNode>> aqeacc, ImmutableArray<Position> p) => aqeacc.Result;

        internal static readonly axo dsv = new axo();
      }

		    [Serializable]
		    internal sealed class axp : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Syntax.Identifier, ObjectReference, Folded<QueryElement, IEnumerable<Vallavan.Semantics.PositionalNode>>, Folded<Vallavan.Syntax.Property, IEnumerable<Vallavan.Semantics.PositionalNode>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<Vallavan.Semantics.PositionalNode>>>
		    {
		      [DebuggerNonUserCode]
		      internal axp()
		      {
		      }

		      [DebuggerNonUserCode]
		      public override FSharpFunc<ImmutableArray<Position>, IEnumerable<Vallavan.Semantics.PositionalNode>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Identifier id, ObjectReference tref, Folded<QueryElement, IEnumerable<Vallavan.Semantics.PositionalNode>> qeacc, Folded<Vallavan.Syntax.Property, IEnumerable<Vallavan.Semantics.PositionalNode>> pracc) => new axq(this, ctx, id, tref, qeacc, pracc);

        internal static readonly axp dsw = new axp();
      }

		    [Serializable]
		    internal sealed class axq : FSharpFunc<ImmutableArray<Position>, IEnumerable<Vallavan.Semantics.PositionalNode>>
		    {
		      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		      public axp parent;
		      public Vallavan.Semantics.NodePath ctx;
		      public Vallavan.Syntax.Identifier id;
		      public ObjectReference tref;
		      public Folded<QueryElement, IEnumerable<Vallavan.Semantics.PositionalNode>> qeacc;
		      public Folded<Vallavan.Syntax.Property, IEnumerable<Vallavan.Semantics.PositionalNode>> pracc;
		      [DebuggerNonUserCode]
		      internal axq(axp a, Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Identifier id, ObjectReference tref, Folded<QueryElement, IEnumerable<Vallavan.Semantics.PositionalNode>> qeacc, Folded<Vallavan.Syntax.Property, IEnumerable<Vallavan.Semantics.PositionalNode>> pracc)
		        : base()
		      {
		        parent=a;
		        this.ctx=ctx;
		        this.id=id;
		        this.tref=tref;
		        this.qeacc=qeacc;
		        this.pracc=pracc;
		      }

		      public override IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(ImmutableArray<Position> p) => SeqModule.Append(qeacc.Result, pracc.Result);
		    }

		    [Serializable]
		    internal sealed partial class axr : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Syntax.Identifier, Folded<FSharpOption<Vallavan.Syntax.Identifier>, IEnumerable<Vallavan.Semantics.PositionalNode>>, Folded<Vallavan.Syntax.Property, IEnumerable<Vallavan.Semantics.PositionalNode>>, ImmutableArray<Position>, IEnumerable<Vallavan.Semantics.PositionalNode>>
		    {
    public override IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(NodePath ctx, Vallavan.Syntax.Identifier id, Folded<FSharpOption<Vallavan.Syntax.Identifier>, IEnumerable<Vallavan.Semantics.PositionalNode>> fieldacc, Folded<Vallavan.Syntax.Property, IEnumerable<Vallavan.Semantics.PositionalNode>> pracc, ImmutableArray<Position> p)
    {
        return SeqModule.Append<PositionalNode>(fieldacc.Result, pracc.Result);
    }

		      [DebuggerNonUserCode]
		      internal axr()
		      {
		      }
		    }
  }
}
