namespace Vallavan.Services.WorkspaceQuery;

using Vallavan.Syntax;
using Vallavan.Semantics;
using Vallavan.Folder;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Pos = System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>;
using VarPath = System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>;

public static partial class CodeColoring {
  [Serializable]
  internal sealed class ResultSelector2 : OptimizedClosures.FSharpFunc<NodePath, int, string, Folded<Tuple<Syntax.Property, FSharpOption<Syntax.DataSet>, FSharpOption<Tuple<Syntax.Property, FSharpOption<Syntax.PageLayout>, FSharpOption<Syntax.PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, Pos>, Identifier, Pos>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, Pos>>, IEnumerable<VarPath>>, Pos, IEnumerable<VarPath>> {
    [DebuggerNonUserCode]
    internal ResultSelector2() {
    }
    public override IEnumerable<VarPath> Invoke(NodePath ctx, int id, string name, Folded<Tuple<Syntax.Property, FSharpOption<Syntax.DataSet>, FSharpOption<Tuple<Syntax.Property, FSharpOption<Syntax.PageLayout>, FSharpOption<Syntax.PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, Pos>, Identifier, Pos>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, Pos>>, IEnumerable<VarPath>> rbacc, Pos p) {
      return rbacc.Result;
    }

    internal static readonly ResultSelector2 Instance = new ResultSelector2();
  }

  [Serializable]
  internal sealed class ColoringScope3 : OptimizedClosures.FSharpFunc<NodePath, Folded<Syntax.Property, IEnumerable<VarPath>>, FSharpOption<Folded<Syntax.DataSetChanges, IEnumerable<VarPath>>>, FSharpOption<Folded<Tuple<Syntax.Property, FSharpOption<Syntax.PageExtensionLayout>, FSharpOption<Syntax.PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, Pos>, Identifier, Pos>, IEnumerable<VarPath>>>, FSharpOption<Folded<Syntax.Rendering, IEnumerable<VarPath>>>, FSharpFunc<FSharpOption<Folded<Syntax.Labels, IEnumerable<VarPath>>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, Pos>, IEnumerable<VarPath>>, IEnumerable<VarPath>>>> {
    [DebuggerNonUserCode]
    internal ColoringScope3() {
    }
    [DebuggerNonUserCode]
    public override FSharpFunc<FSharpOption<Folded<Syntax.Labels, IEnumerable<VarPath>>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, Pos>, IEnumerable<VarPath>>, IEnumerable<VarPath>>> Invoke(NodePath ctx, Folded<Syntax.Property, IEnumerable<VarPath>> pacc, FSharpOption<Folded<Syntax.DataSetChanges, IEnumerable<VarPath>>> dscacc, FSharpOption<Folded<Tuple<Syntax.Property, FSharpOption<Syntax.PageExtensionLayout>, FSharpOption<Syntax.PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, Pos>, Identifier, Pos>, IEnumerable<VarPath>>> rpeacc, FSharpOption<Folded<Syntax.Rendering, IEnumerable<VarPath>>> reacc) {
      return new ColoringState(this, ctx, pacc, dscacc, rpeacc, reacc);
    }

    internal static readonly ColoringScope3 Instance = new ColoringScope3();
  }

  [Serializable]
  internal sealed partial class ColoringState : OptimizedClosures.FSharpFunc<FSharpOption<Folded<Syntax.Labels, IEnumerable<VarPath>>>, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, Pos>, IEnumerable<VarPath>>, IEnumerable<VarPath>> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public ColoringScope3 Factory;
    public NodePath ctx;
    public Folded<Syntax.Property, IEnumerable<VarPath>> pacc;
    public FSharpOption<Folded<Syntax.DataSetChanges, IEnumerable<VarPath>>> dscacc;
    public FSharpOption<Folded<Tuple<Syntax.Property, FSharpOption<Syntax.PageExtensionLayout>, FSharpOption<Syntax.PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, Pos>, Identifier, Pos>, IEnumerable<VarPath>>> rpeacc;
    public FSharpOption<Folded<Syntax.Rendering, IEnumerable<VarPath>>> reacc;
    [DebuggerNonUserCode]
    internal ColoringState(ColoringScope3 a, NodePath ctx, Folded<Syntax.Property, IEnumerable<VarPath>> pacc, FSharpOption<Folded<Syntax.DataSetChanges, IEnumerable<VarPath>>> dscacc, FSharpOption<Folded<Tuple<Syntax.Property, FSharpOption<Syntax.PageExtensionLayout>, FSharpOption<Syntax.PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, Pos>, Identifier, Pos>, IEnumerable<VarPath>>> rpeacc, FSharpOption<Folded<Syntax.Rendering, IEnumerable<VarPath>>> reacc) {
      Factory = a;
      this.ctx = ctx ;
      this.pacc = pacc ;
      this.dscacc = dscacc ;
      this.rpeacc = rpeacc ;
      this.reacc = reacc ;
    }
  }
}
